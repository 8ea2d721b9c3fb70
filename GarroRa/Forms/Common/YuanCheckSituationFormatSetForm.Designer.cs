using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    public class YuanCheckSituationFormatSetForm : DialogBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public class DataModel
        {
            public bool UseDefaultValue { get; set; }

            public string PrimaryProjectCheckSituation { get; set; }

            public string GeneralProjectCheckSituation { get; set; }
        }

        public YuanCheckSituationFormatSetForm(DataModel data)
        {
            InitializeComponent();

            if (data.UseDefaultValue)
            {
                DefaultSettingsRadioButton.Checked = true;
            }
            else
            {
                CustomSettingsRadioButton.Checked = true;
                PrimaryCheckResultFormatTextBox.Text = data.PrimaryProjectCheckSituation;
                GeneralCheckResultFormatTextBox.Text = data.GeneralProjectCheckSituation;
            }

            DefaultPrimaryCheckResultFormatLabel.Text = "符合要求";
            DefaultGeneralCheckResultFormatLabel.Text = "合格";

            UpdateTextEnableState();
        }

        protected override bool HandleEnterKey => false;

        private void UpdateTextEnableState()
        {
            if (DefaultSettingsRadioButton.Checked)
            {
                PrimaryCheckResultFormatTextBox.Enabled = false;
                GeneralCheckResultFormatTextBox.Enabled = false;
            }
            else
            {
                PrimaryCheckResultFormatTextBox.Enabled = true;
                GeneralCheckResultFormatTextBox.Enabled = true;
            }
        }

        public DataModel ReturnData
        {
            get
            {
                if (DefaultSettingsRadioButton.Checked)
                    return new DataModel
                    {
                        UseDefaultValue = true
                    };
                else
                    return new DataModel
                    {
                        UseDefaultValue = false,
                        PrimaryProjectCheckSituation = PrimaryCheckResultFormatTextBox.Text.Trim(),
                        GeneralProjectCheckSituation = GeneralCheckResultFormatTextBox.Text.Trim()
                    };
            }
        }

        private void CustomSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTextEnableState();
        }

        private void DefaultSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTextEnableState();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (CustomSettingsRadioButton.Checked)
            {
                if (string.IsNullOrEmpty(PrimaryCheckResultFormatTextBox.Text.Trim()))
                {
                    MessageBoxDialog.Show(this, "内容不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    PrimaryCheckResultFormatTextBox.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(GeneralCheckResultFormatTextBox.Text.Trim()))
                {
                    MessageBoxDialog.Show(this, "内容不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    GeneralCheckResultFormatTextBox.Focus();
                    return;
                }

            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            this.OkButton = new System.Windows.Forms.Button();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.DefaultSettingsRadioButton = new System.Windows.Forms.RadioButton();
            this.CustomSettingsRadioButton = new System.Windows.Forms.RadioButton();
            this.PrimaryCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.GeneralCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.DefaultPrimaryCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.DefaultGeneralCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.PrimaryCheckResultFormatTextBox = new System.Windows.Forms.TextBox();
            this.GeneralCheckResultFormatTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.Color.White;
            this.OkButton.Location = new System.Drawing.Point(343, 131);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 21;
            this.OkButton.Text = "确认";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // ReturnButton
            // 
            this.ReturnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(424, 131);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 23);
            this.ReturnButton.TabIndex = 22;
            this.ReturnButton.Text = "取消";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // DefaultSettingsRadioButton
            // 
            this.DefaultSettingsRadioButton.AutoSize = true;
            this.DefaultSettingsRadioButton.Checked = true;
            this.DefaultSettingsRadioButton.Location = new System.Drawing.Point(51, 40);
            this.DefaultSettingsRadioButton.Name = "DefaultSettingsRadioButton";
            this.DefaultSettingsRadioButton.Size = new System.Drawing.Size(47, 16);
            this.DefaultSettingsRadioButton.TabIndex = 23;
            this.DefaultSettingsRadioButton.TabStop = true;
            this.DefaultSettingsRadioButton.Tag = "";
            this.DefaultSettingsRadioButton.Text = "默认";
            this.DefaultSettingsRadioButton.UseVisualStyleBackColor = true;
            this.DefaultSettingsRadioButton.CheckedChanged += new System.EventHandler(this.DefaultSettingsRadioButton_CheckedChanged);
            // 
            // CustomSettingsRadioButton
            // 
            this.CustomSettingsRadioButton.AutoSize = true;
            this.CustomSettingsRadioButton.Location = new System.Drawing.Point(51, 65);
            this.CustomSettingsRadioButton.Name = "CustomSettingsRadioButton";
            this.CustomSettingsRadioButton.Size = new System.Drawing.Size(59, 16);
            this.CustomSettingsRadioButton.TabIndex = 24;
            this.CustomSettingsRadioButton.Tag = "";
            this.CustomSettingsRadioButton.Text = "自定义";
            this.CustomSettingsRadioButton.UseVisualStyleBackColor = true;
            this.CustomSettingsRadioButton.CheckedChanged += new System.EventHandler(this.CustomSettingsRadioButton_CheckedChanged);
            // 
            // PrimaryCheckResultFormatLabel
            // 
            this.PrimaryCheckResultFormatLabel.Location = new System.Drawing.Point(140, 17);
            this.PrimaryCheckResultFormatLabel.Name = "PrimaryCheckResultFormatLabel";
            this.PrimaryCheckResultFormatLabel.Size = new System.Drawing.Size(147, 23);
            this.PrimaryCheckResultFormatLabel.TabIndex = 26;
            this.PrimaryCheckResultFormatLabel.Text = "主控项目";
            this.PrimaryCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GeneralCheckResultFormatLabel
            // 
            this.GeneralCheckResultFormatLabel.Location = new System.Drawing.Point(309, 17);
            this.GeneralCheckResultFormatLabel.Name = "GeneralCheckResultFormatLabel";
            this.GeneralCheckResultFormatLabel.Size = new System.Drawing.Size(147, 23);
            this.GeneralCheckResultFormatLabel.TabIndex = 27;
            this.GeneralCheckResultFormatLabel.Text = "一般项目";
            this.GeneralCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DefaultPrimaryCheckResultFormatLabel
            // 
            this.DefaultPrimaryCheckResultFormatLabel.Location = new System.Drawing.Point(140, 43);
            this.DefaultPrimaryCheckResultFormatLabel.Name = "DefaultPrimaryCheckResultFormatLabel";
            this.DefaultPrimaryCheckResultFormatLabel.Size = new System.Drawing.Size(147, 12);
            this.DefaultPrimaryCheckResultFormatLabel.TabIndex = 28;
            this.DefaultPrimaryCheckResultFormatLabel.Text = "符合要求";
            this.DefaultPrimaryCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DefaultGeneralCheckResultFormatLabel
            // 
            this.DefaultGeneralCheckResultFormatLabel.Location = new System.Drawing.Point(309, 43);
            this.DefaultGeneralCheckResultFormatLabel.Name = "DefaultGeneralCheckResultFormatLabel";
            this.DefaultGeneralCheckResultFormatLabel.Size = new System.Drawing.Size(147, 12);
            this.DefaultGeneralCheckResultFormatLabel.TabIndex = 29;
            this.DefaultGeneralCheckResultFormatLabel.Text = "合格";
            this.DefaultGeneralCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PrimaryCheckResultFormatTextBox
            // 
            this.PrimaryCheckResultFormatTextBox.Location = new System.Drawing.Point(140, 63);
            this.PrimaryCheckResultFormatTextBox.Name = "PrimaryCheckResultFormatTextBox";
            this.PrimaryCheckResultFormatTextBox.Size = new System.Drawing.Size(147, 21);
            this.PrimaryCheckResultFormatTextBox.TabIndex = 30;
            this.PrimaryCheckResultFormatTextBox.Text = "合格";
            this.PrimaryCheckResultFormatTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // GeneralCheckResultFormatTextBox
            // 
            this.GeneralCheckResultFormatTextBox.Location = new System.Drawing.Point(308, 63);
            this.GeneralCheckResultFormatTextBox.Name = "GeneralCheckResultFormatTextBox";
            this.GeneralCheckResultFormatTextBox.Size = new System.Drawing.Size(147, 21);
            this.GeneralCheckResultFormatTextBox.TabIndex = 31;
            this.GeneralCheckResultFormatTextBox.Text = "符合要求";
            this.GeneralCheckResultFormatTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // YuanCheckSituationFormatSetForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ReturnButton;
            this.ClientSize = new System.Drawing.Size(511, 166);
            this.Controls.Add(this.GeneralCheckResultFormatTextBox);
            this.Controls.Add(this.PrimaryCheckResultFormatTextBox);
            this.Controls.Add(this.DefaultGeneralCheckResultFormatLabel);
            this.Controls.Add(this.DefaultPrimaryCheckResultFormatLabel);
            this.Controls.Add(this.GeneralCheckResultFormatLabel);
            this.Controls.Add(this.PrimaryCheckResultFormatLabel);
            this.Controls.Add(this.CustomSettingsRadioButton);
            this.Controls.Add(this.DefaultSettingsRadioButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReturnButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YuanCheckSituationFormatSetForm";
            this.ShowIcon = false;
            this.Tag = "";
            this.Text = "原始记录验收情况记录配置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button OkButton;
        private Button ReturnButton;
        private RadioButton DefaultSettingsRadioButton;
        private RadioButton CustomSettingsRadioButton;
        private Label PrimaryCheckResultFormatLabel;
        private Label GeneralCheckResultFormatLabel;
        private Label DefaultPrimaryCheckResultFormatLabel;
        private Label DefaultGeneralCheckResultFormatLabel;
        private TextBox PrimaryCheckResultFormatTextBox;
        private TextBox GeneralCheckResultFormatTextBox;
    }
}
