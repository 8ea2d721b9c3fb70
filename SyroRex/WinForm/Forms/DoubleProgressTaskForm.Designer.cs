namespace SyroRex.WinForm.Forms
{
    partial class DoubleProgressTaskForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.ProgressPanel1 = new System.Windows.Forms.Panel();
            this.ProgressBar2 = new System.Windows.Forms.ProgressBar();
            this.ProgressPanel2 = new System.Windows.Forms.Panel();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.CancelButtonPanel = new System.Windows.Forms.Panel();
            this.CancelButton2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.ProgressPanel1.SuspendLayout();
            this.ProgressPanel2.SuspendLayout();
            this.CancelButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(59, 151, 211);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(417, 191);
            this.panel1.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.ContentPanel);
            this.panel2.Controls.Add(this.ProgressPanel1);
            this.panel2.Controls.Add(this.ProgressPanel2);
            this.panel2.Controls.Add(this.CancelButtonPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10);
            this.panel2.Size = new System.Drawing.Size(415, 189);
            this.panel2.TabIndex = 12;
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.StatusLabel);
            this.ContentPanel.Controls.Add(this.TitleLabel);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(10, 10);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.ContentPanel.Size = new System.Drawing.Size(395, 83);
            this.ContentPanel.TabIndex = 17;
            this.ContentPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ContentPanel_MouseDown);
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.StatusLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.StatusLabel.Location = new System.Drawing.Point(0, 47);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(395, 17);
            this.StatusLabel.TabIndex = 16;
            this.StatusLabel.Text = "label1";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.StatusLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StatusLabel_MouseDown);
            // 
            // TitleLabel
            // 
            this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleLabel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TitleLabel.Location = new System.Drawing.Point(0, 25);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(395, 22);
            this.TitleLabel.TabIndex = 15;
            this.TitleLabel.Text = "请稍候...";
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseDown);
            // 
            // ProgressPanel1
            // 
            this.ProgressPanel1.Controls.Add(this.ProgressBar2);
            this.ProgressPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ProgressPanel1.Location = new System.Drawing.Point(10, 93);
            this.ProgressPanel1.Name = "ProgressPanel1";
            this.ProgressPanel1.Size = new System.Drawing.Size(395, 28);
            this.ProgressPanel1.TabIndex = 16;
            this.ProgressPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressPanel1_MouseDown);
            // 
            // ProgressBar2
            // 
            this.ProgressBar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProgressBar2.Location = new System.Drawing.Point(0, 0);
            this.ProgressBar2.Name = "ProgressBar2";
            this.ProgressBar2.Size = new System.Drawing.Size(395, 23);
            this.ProgressBar2.TabIndex = 14;
            // 
            // ProgressPanel2
            // 
            this.ProgressPanel2.Controls.Add(this.ProgressBar1);
            this.ProgressPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ProgressPanel2.Location = new System.Drawing.Point(10, 121);
            this.ProgressPanel2.Name = "ProgressPanel2";
            this.ProgressPanel2.Size = new System.Drawing.Size(395, 30);
            this.ProgressPanel2.TabIndex = 15;
            this.ProgressPanel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressPanel2_MouseDown);
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProgressBar1.Location = new System.Drawing.Point(0, 0);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(395, 23);
            this.ProgressBar1.TabIndex = 15;
            // 
            // CancelButtonPanel
            // 
            this.CancelButtonPanel.Controls.Add(this.CancelButton2);
            this.CancelButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CancelButtonPanel.Location = new System.Drawing.Point(10, 151);
            this.CancelButtonPanel.Name = "CancelButtonPanel";
            this.CancelButtonPanel.Size = new System.Drawing.Size(395, 28);
            this.CancelButtonPanel.TabIndex = 14;
            this.CancelButtonPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CancelButtonPanel_MouseDown);
            // 
            // CancelButton2
            // 
            this.CancelButton2.Dock = System.Windows.Forms.DockStyle.Top;
            this.CancelButton2.Location = new System.Drawing.Point(0, 0);
            this.CancelButton2.Name = "CancelButton2";
            this.CancelButton2.Size = new System.Drawing.Size(395, 23);
            this.CancelButton2.TabIndex = 12;
            this.CancelButton2.Text = "取消";
            this.CancelButton2.UseVisualStyleBackColor = true;
            this.CancelButton2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CancelButton2_MouseUp);
            // 
            // DoubleProgressTaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(417, 191);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoubleProgressTaskForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskWaitingForm_FormClosing);
            this.Shown += new System.EventHandler(this.TaskWaitingForm_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DoubleProgressTaskForm_MouseDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.ProgressPanel1.ResumeLayout(false);
            this.ProgressPanel2.ResumeLayout(false);
            this.CancelButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel CancelButtonPanel;
        private System.Windows.Forms.Button CancelButton2;
        private System.Windows.Forms.Panel ProgressPanel2;
        private System.Windows.Forms.Panel ProgressPanel1;
        private System.Windows.Forms.ProgressBar ProgressBar2;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label TitleLabel;
    }
}
