namespace WelvoZo.Forms.Common
{
    partial class EditCheckAmountForm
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle nameColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.FullCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.PartsAmountRadioButton = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.PartsAmountPanel = new System.Windows.Forms.Panel();
            this.PartsAmountGridView = new System.Windows.Forms.DataGridView();
            this.GridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.PartsAmountPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PartsAmountGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // FullCheckRadioButton
            // 
            this.FullCheckRadioButton.AutoSize = true;
            this.FullCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FullCheckRadioButton.Location = new System.Drawing.Point(135, 12);
            this.FullCheckRadioButton.Name = "FullCheckRadioButton";
            this.FullCheckRadioButton.Size = new System.Drawing.Size(75, 16);
            this.FullCheckRadioButton.TabIndex = 1;
            this.FullCheckRadioButton.TabStop = true;
            this.FullCheckRadioButton.Text = "抽查全数";
            this.FullCheckRadioButton.UseVisualStyleBackColor = true;
            this.FullCheckRadioButton.CheckedChanged += new System.EventHandler(this.FullCheckRadioButton_CheckedChanged);
            // 
            // PartsAmountRadioButton
            // 
            this.PartsAmountRadioButton.AutoSize = true;
            this.PartsAmountRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PartsAmountRadioButton.Location = new System.Drawing.Point(17, 12);
            this.PartsAmountRadioButton.Name = "PartsAmountRadioButton";
            this.PartsAmountRadioButton.Size = new System.Drawing.Size(101, 16);
            this.PartsAmountRadioButton.TabIndex = 3;
            this.PartsAmountRadioButton.TabStop = true;
            this.PartsAmountRadioButton.Text = "各部位抽查数";
            this.PartsAmountRadioButton.UseVisualStyleBackColor = true;
            this.PartsAmountRadioButton.CheckedChanged += new System.EventHandler(this.PartsAmountsRadioButton_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CloseButton);
            this.panel1.Controls.Add(this.SubmitButton);
            this.panel1.Controls.Add(this.FullCheckRadioButton);
            this.panel1.Controls.Add(this.PartsAmountRadioButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(417, 45);
            this.panel1.TabIndex = 5;
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CloseButton.Location = new System.Drawing.Point(327, 8);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 25);
            this.CloseButton.TabIndex = 11;
            this.CloseButton.Text = "取消";
            this.CloseButton.UseVisualStyleBackColor = false;
            // 
            // SubmitButton
            // 
            this.SubmitButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SubmitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SubmitButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SubmitButton.Location = new System.Drawing.Point(246, 8);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 25);
            this.SubmitButton.TabIndex = 10;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = false;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // PartsAmountPanel
            // 
            this.PartsAmountPanel.Controls.Add(this.PartsAmountGridView);
            this.PartsAmountPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartsAmountPanel.Location = new System.Drawing.Point(0, 45);
            this.PartsAmountPanel.Name = "PartsAmountPanel";
            this.PartsAmountPanel.Size = new System.Drawing.Size(417, 171);
            this.PartsAmountPanel.TabIndex = 6;
            // 
            // PartsAmountGridView
            // 
            this.PartsAmountGridView.AllowUserToAddRows = false;
            this.PartsAmountGridView.AllowUserToDeleteRows = false;
            this.PartsAmountGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PartsAmountGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PartsAmountGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PartsAmountGridView.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.PartsAmountGridView.ColumnHeadersHeight = 24;
            this.PartsAmountGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.PartsAmountGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GridView_Name,
            this.GridView_Amount});
            this.PartsAmountGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartsAmountGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.PartsAmountGridView.EnableHeadersVisualStyles = false;
            this.PartsAmountGridView.Location = new System.Drawing.Point(0, 0);
            this.PartsAmountGridView.Name = "PartsAmountGridView";
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PartsAmountGridView.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.PartsAmountGridView.RowHeadersVisible = false;
            rowsStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PartsAmountGridView.RowsDefaultCellStyle = rowsStyle;
            this.PartsAmountGridView.RowTemplate.Height = 24;
            this.PartsAmountGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PartsAmountGridView.Size = new System.Drawing.Size(417, 171);
            this.PartsAmountGridView.TabIndex = 2;
            this.PartsAmountGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.PartsAmountGridView_CellFormatting);
            // 
            // GridView_Name
            // 
            this.GridView_Name.DataPropertyName = "Key";
            nameColumnStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.GridView_Name.DefaultCellStyle = nameColumnStyle;
            this.GridView_Name.HeaderText = "部位";
            this.GridView_Name.Name = "GridView_Name";
            this.GridView_Name.ReadOnly = true;
            // 
            // GridView_Amount
            // 
            this.GridView_Amount.DataPropertyName = "Value";
            this.GridView_Amount.HeaderText = "数量";
            this.GridView_Amount.Name = "GridView_Amount";
            // 
            // EditCheckAmountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 216);
            this.Controls.Add(this.PartsAmountPanel);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(300, 39);
            this.Name = "EditCheckAmountForm";
            this.ShowIcon = false;
            this.Text = "编辑实际检查数";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.PartsAmountPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PartsAmountGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton FullCheckRadioButton;
        private System.Windows.Forms.RadioButton PartsAmountRadioButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PartsAmountPanel;
        private System.Windows.Forms.DataGridView PartsAmountGridView;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_Amount;
    }
}
