using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.WinForm.Dialogs;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    ///     链接单元格内容选择：从单位工程保存的该链接内容列表中选取或输入，列表可增删并保存
    /// </summary>
    public class LinkContentSelectDialog : DialogBase
    {
        private readonly XFunc<string[]> _getSettingLinks;
        private readonly Action<string[]> _saveSettingLinks;
        private bool _settingLinksChanged;

        private Label PathLabel;
        private ListBox ContentListBox;
        private TextBox ContentTextBox;
        private Button AddButton;
        private Button RemoveButton;
        private Button SubmitButton;
        private Button CancelButton2;

        /// <param name="pathString">链接的路径名称，显示在标题处</param>
        /// <param name="getSettingLinks">读取保存的内容列表</param>
        /// <param name="inputedContent">单元格当前内容</param>
        /// <param name="saveSettingLinks">保存修改后的内容列表</param>
        /// <param name="allowEdit">true：可直接输入内容；false：只能从列表中选取</param>
        public LinkContentSelectDialog(string pathString, XFunc<string[]> getSettingLinks, string inputedContent, Action<string[]> saveSettingLinks, bool allowEdit)
        {
            InitializeComponent();
            _getSettingLinks = getSettingLinks;
            _saveSettingLinks = saveSettingLinks;
            PathLabel.Text = pathString;
            ContentTextBox.Text = inputedContent;
            ContentTextBox.ReadOnly = !allowEdit;
            Shown += (s, e) => BindContents(inputedContent);
        }

        /// <summary>
        /// 选定的内容
        /// </summary>
        public string ReturnContent { get; private set; }

        protected override bool HandleEnterKey => false;

        private void BindContents(string selected)
        {
            ContentListBox.Items.Clear();
            var contents = _getSettingLinks?.Invoke();
            if (contents != null)
            {
                ContentListBox.Items.AddRange(contents);
            }
            // The cell's content is selected when it is one of the saved contents.
            ContentListBox.SelectedIndex = selected == null ? -1 : ContentListBox.Items.IndexOf(selected);
        }

        private List<string> GetContents()
        {
            var list = new List<string>();
            foreach (var item in ContentListBox.Items)
            {
                list.Add((string)item);
            }
            return list;
        }

        private void ContentListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ContentListBox.SelectedItem != null)
            {
                ContentTextBox.Text = (string)ContentListBox.SelectedItem;
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            var text = ContentTextBox.Text?.Trim();
            if (string.IsNullOrEmpty(text) || ContentListBox.Items.Contains(text))
            {
                return;
            }
            ContentListBox.Items.Add(text);
            ContentListBox.SelectedItem = text;
            _settingLinksChanged = true;
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (ContentListBox.SelectedIndex < 0)
            {
                return;
            }
            ContentListBox.Items.RemoveAt(ContentListBox.SelectedIndex);
            _settingLinksChanged = true;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            // A changed list is saved even when its content is not chosen.
            if (_settingLinksChanged)
            {
                _saveSettingLinks?.Invoke(GetContents().ToArray());
            }
            ReturnContent = ContentTextBox.Text;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.PathLabel = new System.Windows.Forms.Label();
            this.ContentListBox = new System.Windows.Forms.ListBox();
            this.ContentTextBox = new System.Windows.Forms.TextBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CancelButton2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PathLabel
            // 
            this.PathLabel.AutoEllipsis = true;
            this.PathLabel.Location = new System.Drawing.Point(12, 9);
            this.PathLabel.Name = "PathLabel";
            this.PathLabel.Size = new System.Drawing.Size(360, 18);
            this.PathLabel.TabIndex = 0;
            // 
            // ContentListBox
            // 
            this.ContentListBox.FormattingEnabled = true;
            this.ContentListBox.ItemHeight = 12;
            this.ContentListBox.Location = new System.Drawing.Point(12, 30);
            this.ContentListBox.Name = "ContentListBox";
            this.ContentListBox.Size = new System.Drawing.Size(360, 184);
            this.ContentListBox.TabIndex = 1;
            this.ContentListBox.SelectedIndexChanged += new System.EventHandler(this.ContentListBox_SelectedIndexChanged);
            this.ContentListBox.DoubleClick += new System.EventHandler(this.SubmitButton_Click);
            // 
            // ContentTextBox
            // 
            this.ContentTextBox.Location = new System.Drawing.Point(12, 224);
            this.ContentTextBox.Name = "ContentTextBox";
            this.ContentTextBox.Size = new System.Drawing.Size(360, 21);
            this.ContentTextBox.TabIndex = 2;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(12, 256);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(75, 23);
            this.AddButton.TabIndex = 3;
            this.AddButton.Text = "添加";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Location = new System.Drawing.Point(93, 256);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(75, 23);
            this.RemoveButton.TabIndex = 4;
            this.RemoveButton.Text = "删除";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(216, 256);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 5;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton2
            // 
            this.CancelButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton2.Location = new System.Drawing.Point(297, 256);
            this.CancelButton2.Name = "CancelButton2";
            this.CancelButton2.Size = new System.Drawing.Size(75, 23);
            this.CancelButton2.TabIndex = 6;
            this.CancelButton2.Text = "取消";
            this.CancelButton2.UseVisualStyleBackColor = true;
            // 
            // LinkContentSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton2;
            this.ClientSize = new System.Drawing.Size(384, 291);
            this.Controls.Add(this.PathLabel);
            this.Controls.Add(this.ContentListBox);
            this.Controls.Add(this.ContentTextBox);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.CancelButton2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkContentSelectDialog";
            this.ShowIcon = false;
            this.Text = "选择内容";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
