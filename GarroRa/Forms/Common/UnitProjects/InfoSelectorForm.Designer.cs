using System.ComponentModel;

namespace GarroRa.Forms.Common.UnitProjects
{
    partial class InfoSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage MbTabPage;
        private System.Windows.Forms.TabPage PackageTabPage;
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl = new System.Windows.Forms.TabControl();
            this.MbTabPage = new System.Windows.Forms.TabPage();
            this.PackageTabPage = new System.Windows.Forms.TabPage();
            this.TabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.MbTabPage);
            this.TabControl.Controls.Add(this.PackageTabPage);
            this.TabControl.Location = new System.Drawing.Point(24, 12);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(200, 100);
            this.TabControl.TabIndex = 0;
            // 
            // MbTabPage
            // 
            this.MbTabPage.Location = new System.Drawing.Point(4, 22);
            this.MbTabPage.Name = "MbTabPage";
            this.MbTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MbTabPage.Size = new System.Drawing.Size(192, 74);
            this.MbTabPage.TabIndex = 0;
            this.MbTabPage.Text = "模板模式";
            this.MbTabPage.UseVisualStyleBackColor = true;
            // 
            // PackageTabPage
            // 
            this.PackageTabPage.Location = new System.Drawing.Point(4, 22);
            this.PackageTabPage.Name = "PackageTabPage";
            this.PackageTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PackageTabPage.Size = new System.Drawing.Size(192, 74);
            this.PackageTabPage.TabIndex = 1;
            this.PackageTabPage.Text = "工序模式";
            this.PackageTabPage.UseVisualStyleBackColor = true;
            // 
            // InfoSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 491);
            this.Controls.Add(this.TabControl);
            this.MinimumSize = new System.Drawing.Size(450, 530);
            this.Name = "InfoSelectorForm";
            this.ShowIcon = false;
            this.Text = "表格选择";
            this.TabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
