/*
 * Builds the part manager layout: a grid that fills the form, above a bottom strip with the
 * new-part link and the OK button. The grid binds its two columns to Name and Unit and edits cells
 * as soon as they are entered. Its handlers for the link, the button, cell formatting, key presses
 * and Shown are defined in the other partial class file.
 */
namespace WelvoZo.Forms.CellSetting
{
    partial class JianV4PartManagerForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        #pragma warning disable CS8618 // Non nullable variable must contain a non null value when exiting constructor. Consider declaring it as nullable.
        private System.ComponentModel.IContainer components = null;
        #pragma warning restore CS8618 // Non nullable variable must contain a non null value when exiting constructor. Consider declaring it as nullable.

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the designer created container-owned components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AddPartLinkLabel = new System.Windows.Forms.LinkLabel();
            this.OkButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.PartGridView = new System.Windows.Forms.DataGridView();
            this.PartGridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PartGridView_Unit = new SyroRex.WinForm.UserControls.DataGridViewComboEditBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PartGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.AddPartLinkLabel);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 328);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(284, 33);
            this.panel1.TabIndex = 0;
            // 
            // AddPartLinkLabel
            // 
            this.AddPartLinkLabel.AutoSize = true;
            this.AddPartLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AddPartLinkLabel.Location = new System.Drawing.Point(12, 11);
            this.AddPartLinkLabel.Name = "AddPartLinkLabel";
            this.AddPartLinkLabel.Size = new System.Drawing.Size(53, 12);
            this.AddPartLinkLabel.TabIndex = 14;
            this.AddPartLinkLabel.TabStop = true;
            this.AddPartLinkLabel.Text = "新建部位";
            this.AddPartLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddPartLinkLabel_LinkClicked);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(206, 6);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "确定";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.PartGridView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(284, 328);
            this.panel2.TabIndex = 1;
            // 
            // PartGridView
            // 
            this.PartGridView.AllowUserToAddRows = false;
            this.PartGridView.AllowUserToDeleteRows = false;
            this.PartGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PartGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PartGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PartGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.PartGridView.ColumnHeadersHeight = 24;
            this.PartGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.PartGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PartGridView_Name,
            this.PartGridView_Unit});
            this.PartGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.PartGridView.EnableHeadersVisualStyles = false;
            this.PartGridView.Location = new System.Drawing.Point(0, 0);
            this.PartGridView.Name = "PartGridView";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PartGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.PartGridView.RowHeadersWidth = 21;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PartGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.PartGridView.RowTemplate.Height = 24;
            this.PartGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PartGridView.Size = new System.Drawing.Size(284, 328);
            this.PartGridView.TabIndex = 2;
            this.PartGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.PartGridView_CellFormatting);
            this.PartGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PartGridView_KeyDown);
            // 
            // PartGridView_Name
            // 
            this.PartGridView_Name.DataPropertyName = "Name";
            this.PartGridView_Name.HeaderText = "名称";
            this.PartGridView_Name.Name = "PartGridView_Name";
            // 
            // PartGridView_Unit
            // 
            this.PartGridView_Unit.DataPropertyName = "Unit";
            this.PartGridView_Unit.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.PartGridView_Unit.HeaderText = "单位";
            this.PartGridView_Unit.Name = "PartGridView_Unit";
            this.PartGridView_Unit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.PartGridView_Unit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // JianV4PartManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 361);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianV4PartManagerForm";
            this.ShowIcon = false;
            this.Text = "部位管理";
            this.Shown += new System.EventHandler(this.JianV4PartManagerForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PartGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Users cannot add or delete rows directly; rows change only through the link and the
        /// Delete key handler.
        /// </summary>
        private System.Windows.Forms.DataGridView PartGridView;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.LinkLabel AddPartLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn PartGridView_Name;
        private SyroRex.WinForm.UserControls.DataGridViewComboEditBoxColumn PartGridView_Unit;
    }
}
