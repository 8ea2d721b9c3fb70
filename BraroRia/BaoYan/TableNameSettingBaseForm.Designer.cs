using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraroRia.BaoYan
{
    public abstract partial class TableNameSettingBaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// （自动填写）表格名称
        /// </summary>
        protected System.Windows.Forms.TextBox TableNameTextBox;

        /// <summary>
        /// 确认按钮
        /// </summary>
        protected System.Windows.Forms.Button ConfirmButton;

        /// <summary>
        /// （自动填写）补充内容（可选）
        /// </summary>
        protected System.Windows.Forms.Label AdditionalContentLabel;

        /// <summary>
        /// （自动填写）中间的加号
        /// </summary>
        protected System.Windows.Forms.Label PlusLabel2;

        /// <summary>
        /// （自动填写）补充内容（可选）
        /// </summary>
        protected System.Windows.Forms.TextBox AdditionalContentTextBox;

        /// <summary>
        /// （自动填写）表格名称
        /// </summary>
        protected System.Windows.Forms.Label TableNameLabel;

        /// <summary>
        /// （手动输入）手动输入文本
        /// </summary>
        protected System.Windows.Forms.TextBox ManualInputTextBox;

        /// <summary>
        /// 手动输入的单选
        /// </summary>
        protected System.Windows.Forms.RadioButton ManualInputRadioButton;

        /// <summary>
        /// 自动填写的单选
        /// </summary>
        protected System.Windows.Forms.RadioButton AutoFillRadioButton;

		/// <summary>
		/// （自动填写）部位
		/// </summary>
		protected System.Windows.Forms.Label PartNameLabel;

		/// <summary>
		/// 填写部位名称
		/// </summary>
		protected System.Windows.Forms.TextBox PartNameTextBox;

		/// <summary>
		/// 部位和表格名称的加号
		/// </summary>
        protected System.Windows.Forms.Label PlusLabel1;






		protected enum SetPositionType
		{
			First,
			Second,
			Third
		}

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
        protected void InitializeComponent()
        {
			this.TableNameTextBox = new System.Windows.Forms.TextBox();
			this.ConfirmButton = new System.Windows.Forms.Button();
			this.AdditionalContentLabel = new System.Windows.Forms.Label();
			this.PlusLabel2 = new System.Windows.Forms.Label();
			this.AdditionalContentTextBox = new System.Windows.Forms.TextBox();
			this.TableNameLabel = new System.Windows.Forms.Label();
			this.ManualInputTextBox = new System.Windows.Forms.TextBox();
			this.ManualInputRadioButton = new System.Windows.Forms.RadioButton();
			this.AutoFillRadioButton = new System.Windows.Forms.RadioButton();
			this.PartNameLabel = new System.Windows.Forms.Label();
			this.PartNameTextBox = new System.Windows.Forms.TextBox();
			this.PlusLabel1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// TableNameTextBox
			// 
			this.TableNameTextBox.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.TableNameTextBox.Location = new System.Drawing.Point(TableNameSettingBaseForm.SECOND_TEXTBOX_POS_X, TableNameSettingBaseForm.FIRSTROW_TEXTBOX_POS_Y);
			this.TableNameTextBox.Name = "TableNameTextBox";
			this.TableNameTextBox.Size = new System.Drawing.Size(141, 24);
			this.TableNameTextBox.TabIndex = 25;
			// 
			// ConfirmButton
			// 
			this.ConfirmButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
			this.ConfirmButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ConfirmButton.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.ConfirmButton.Location = new System.Drawing.Point(TableNameSettingBaseForm.CONFIRM_BTN_POS_X_STANDARD, TableNameSettingBaseForm.CONFIRM_BTN_POS_Y);
			this.ConfirmButton.Name = "ConfirmButton";
			this.ConfirmButton.Size = new System.Drawing.Size(75, 25);
			this.ConfirmButton.TabIndex = 24;
			this.ConfirmButton.Text = "确定";
			this.ConfirmButton.UseVisualStyleBackColor = false;
			this.ConfirmButton.Click += new System.EventHandler(this.ConfirmButton_Click);
			// 
			// AdditionalContentLabel
			// 
			this.AdditionalContentLabel.AutoSize = true;
			this.AdditionalContentLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.AdditionalContentLabel.Location = new System.Drawing.Point(TableNameSettingBaseForm.THIRD_TEXTBOX_POS_X, TableNameSettingBaseForm.FIRSTROW_LABEL_POS_Y);
			this.AdditionalContentLabel.Name = "AdditionalContentLabel";
			this.AdditionalContentLabel.Size = new System.Drawing.Size(101, 12);
			this.AdditionalContentLabel.TabIndex = 23;
			this.AdditionalContentLabel.Text = "补充内容（可选）";
			// 
			// PlusLabel2
			// 
			this.PlusLabel2.AutoSize = true;
			this.PlusLabel2.Location = new System.Drawing.Point(TableNameSettingBaseForm.SECOND_PLUS_POS_X, TableNameSettingBaseForm.FIRSTROW_PLUS_POS_Y);
			this.PlusLabel2.Name = "PlusLabel2";
			this.PlusLabel2.Size = new System.Drawing.Size(11, 12);
			this.PlusLabel2.TabIndex = 22;
			this.PlusLabel2.Text = "+";
			// 
			// AdditionalContentTextBox
			// 
			this.AdditionalContentTextBox.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.AdditionalContentTextBox.Location = new System.Drawing.Point(TableNameSettingBaseForm.THIRD_TEXTBOX_POS_X, TableNameSettingBaseForm.FIRSTROW_TEXTBOX_POS_Y);
			this.AdditionalContentTextBox.Name = "AdditionalContentTextBox";
			this.AdditionalContentTextBox.Size = new System.Drawing.Size(141, 24);
			this.AdditionalContentTextBox.TabIndex = 21;
			// 
			// TableNameLabel
			// 
			this.TableNameLabel.AutoSize = true;
			this.TableNameLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.TableNameLabel.Location = new System.Drawing.Point(TableNameSettingBaseForm.SECOND_TEXTBOX_POS_X, TableNameSettingBaseForm.FIRSTROW_LABEL_POS_Y);
			this.TableNameLabel.Name = "TableNameLabel";
			this.TableNameLabel.Size = new System.Drawing.Size(149, 12);
			this.TableNameLabel.TabIndex = 17;
			this.TableNameLabel.Text = "表格名称（自动填写部分）";
			// 
			// ManualInputTextBox
			// 
			this.ManualInputTextBox.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ManualInputTextBox.Location = new System.Drawing.Point(TableNameSettingBaseForm.FIRST_TEXTBOX_POS_X, 121);
			this.ManualInputTextBox.Name = "ManualInputTextBox";
			this.ManualInputTextBox.Size = new System.Drawing.Size(400, 24);
			this.ManualInputTextBox.TabIndex = 20;
			// 
			// ManualInputRadioButton
			// 
			this.ManualInputRadioButton.AutoSize = true;
			this.ManualInputRadioButton.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ManualInputRadioButton.Location = new System.Drawing.Point(12, 93);
			this.ManualInputRadioButton.Name = "ManualInputRadioButton";
			this.ManualInputRadioButton.Size = new System.Drawing.Size(81, 18);
			this.ManualInputRadioButton.TabIndex = 19;
			this.ManualInputRadioButton.Text = "手动输入";
			this.ManualInputRadioButton.UseVisualStyleBackColor = true;
			this.ManualInputRadioButton.CheckedChanged += new System.EventHandler(this.ManualInputRadioButton_CheckedChanged);
			// 
			// AutoFillRadioButton
			// 
			this.AutoFillRadioButton.AutoSize = true;
			this.AutoFillRadioButton.Checked = true;
			this.AutoFillRadioButton.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.AutoFillRadioButton.Location = new System.Drawing.Point(12, 9);
			this.AutoFillRadioButton.Name = "AutoFillRadioButton";
			this.AutoFillRadioButton.Size = new System.Drawing.Size(81, 18);
			this.AutoFillRadioButton.TabIndex = 18;
			this.AutoFillRadioButton.TabStop = true;
			this.AutoFillRadioButton.Text = "自动填写";
			this.AutoFillRadioButton.UseVisualStyleBackColor = true;
			this.AutoFillRadioButton.CheckedChanged += new System.EventHandler(this.AutoFillRadioButton_CheckedChanged);
			// 
			// PartNameLabel
			// 
			this.PartNameLabel.AutoSize = true;
			this.PartNameLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.PartNameLabel.Location = new System.Drawing.Point(29, TableNameSettingBaseForm.FIRSTROW_LABEL_POS_Y);
			this.PartNameLabel.Name = "PartNameLabel";
			this.PartNameLabel.Size = new System.Drawing.Size(125, 12);
			this.PartNameLabel.TabIndex = 27;
			this.PartNameLabel.Text = "部位（自动填写部分）";
			// 
			// PartNameTextBox
			// 
			this.PartNameTextBox.Enabled = false;
			this.PartNameTextBox.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.PartNameTextBox.Location = new System.Drawing.Point(TableNameSettingBaseForm.FIRST_TEXTBOX_POS_X, TableNameSettingBaseForm.FIRSTROW_TEXTBOX_POS_Y);
			this.PartNameTextBox.Name = "PartNameTextBox";
			this.PartNameTextBox.Size = new System.Drawing.Size(141, 24);
			this.PartNameTextBox.TabIndex = 26;
			// 
			// PlusLabel1
			// 
			this.PlusLabel1.AutoSize = true;
			this.PlusLabel1.Location = new System.Drawing.Point(TableNameSettingBaseForm.FIRST_PLUS_POS_X, TableNameSettingBaseForm.FIRSTROW_PLUS_POS_Y);
			this.PlusLabel1.Name = "PlusLabel1";
			this.PlusLabel1.Size = new System.Drawing.Size(11, 12);
			this.PlusLabel1.TabIndex = 28;
			this.PlusLabel1.Text = "+";
			// 
			// WorkNameSettingBaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(TableNameSettingBaseForm.STANDARD_INTERFACE_SIZE_WIDTH, TableNameSettingBaseForm.INTERFACE_SIZE_HEIGHT);
			this.Controls.Add(this.PlusLabel1);
			this.Controls.Add(this.PartNameLabel);
			this.Controls.Add(this.PartNameTextBox);
			this.Controls.Add(this.TableNameTextBox);
			this.Controls.Add(this.ConfirmButton);
			this.Controls.Add(this.AdditionalContentLabel);
			this.Controls.Add(this.PlusLabel2);
			this.Controls.Add(this.AdditionalContentTextBox);
			this.Controls.Add(this.TableNameLabel);
			this.Controls.Add(this.ManualInputTextBox);
			this.Controls.Add(this.ManualInputRadioButton);
			this.Controls.Add(this.AutoFillRadioButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WorkNameSettingBaseForm";
			this.ShowIcon = false;
			this.Text = "工作名称设置";
			this.Shown += new System.EventHandler(this.WorkNameSettingBaseForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
