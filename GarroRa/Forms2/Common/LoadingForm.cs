using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 中间区域的“加载中”页：表格数据在后台取回之前先显示它，取回后由真正的内容替换。
    /// </summary>
    public class LoadingForm : Form
    {
        private Label LoadingLabel;

        public LoadingForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.LoadingLabel = new Label();
            this.SuspendLayout();
            // 
            // LoadingLabel
            // 
            this.LoadingLabel.Dock = DockStyle.Fill;
            this.LoadingLabel.Name = "LoadingLabel";
            this.LoadingLabel.Text = "加载中...";
            this.LoadingLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LoadingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.LoadingLabel);
            this.Name = "LoadingForm";
            this.Text = "加载中...";
            this.ResumeLayout(false);
        }
    }
}
