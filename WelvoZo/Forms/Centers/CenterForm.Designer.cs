namespace WelvoZo.Forms.Centers
{
    partial class CenterForm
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
            this.TableTab = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // TableTab
            // 
            this.TableTab.Location = new System.Drawing.Point(92, 64);
            this.TableTab.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TableTab.Name = "TableTab";
            this.TableTab.SelectedIndex = 0;
            this.TableTab.Size = new System.Drawing.Size(724, 408);
            this.TableTab.TabIndex = 4;
            this.TableTab.SelectedIndexChanged += new System.EventHandler(this.TableTab_SelectedIndexChanged);
            // 
            // CenterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1720, 722);
            this.Controls.Add(this.TableTab);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "CenterForm";
            this.Text = "CenterForm";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl TableTab;
    }
}
