using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroRa.Commands.Apis.InfoSubmition;
using GarroRa.Commands.Apis.Signature;
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 一张表格的签章设置：勾选参与签章的单位和签章顺序，选择档案分类。
    /// 确认后保存（SetSignSettingCommand），保存成功才以 OK 关闭，Tag 为保存的 SignSettingModel，
    /// 调用方可把它复制到其它表格。
    /// </summary>
    public class SignatureSettingForm : DialogBase
    {
        private readonly ICommandSender _commandSender;
        private readonly ILogFactory _logFactory;
        private readonly long _projectId;
        private readonly long _infoId;

        private SignSettingModel _signSetting;
        private IContainer components = null;

        public SignatureSettingForm(ICommandSender commandSender, ILogFactory logFactory, long projectId, long infoId)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _projectId = projectId;
            _infoId = infoId;
            InitializeComponent();
            CompanyGridView.AutoGenerateColumns = false;
        }

        protected override bool HandleEnterKey => false;

        private void SignatureSettingForm_Shown(object sender, EventArgs e)
        {
            _signSetting = _commandSender.SendAndGetResult<SignSettingModel, GetSignSettingCommand>(new GetSignSettingCommand { InfoId = _infoId }, m => m.ReturnSignSetting);
            var companies = _commandSender.SendAndGetResult<List<CompanyModel>, GetCompanysCommand>(new GetCompanysCommand { ProjectId = _projectId }, m => m.ReturnCompanys);

            // 已在签章流程中的单位勾上并带出顺序
            foreach (var company in companies ?? new List<CompanyModel>())
            {
                var flowItem = _signSetting.SignList?.Find(m => m.CompanyId == company.Id);
                var rowIndex = CompanyGridView.Rows.Add(flowItem != null, EnumUtils.GetDisplay(company.CompanyType), company.CompanyName,
                    flowItem?.SignOrder.ToString());
                CompanyGridView.Rows[rowIndex].Tag = company;
            }
            ShowArchiveCategory();
        }

        private void ShowArchiveCategory()
        {
            var category = _signSetting.ArchiveCategory;
            ArchiveCategoryTextBox.Text = string.IsNullOrEmpty(category?.Path) ? category?.Name : category.Path;
        }

        private void ArchiveCategoryButton_Click(object sender, EventArgs e)
        {
            var categories = _commandSender.SendAndGetResult<List<ArchiveCategoryModel>, GetArchiveCategoriesCommand>(new GetArchiveCategoriesCommand(), m => m.ReturnArchiveCategories);
            using (var form = new ArchiveCategorySelectorForm(_commandSender, _logFactory, categories, _signSetting.ArchiveCategory?.Code))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK && form.SelectInfo != null)
                {
                    _signSetting.ArchiveCategory = new SignSettingModel.ArchiveCategoryModel
                    {
                        Code = form.SelectInfo.Code,
                        Name = form.SelectInfo.Name,
                        Path = form.SelectInfo.Path,
                    };
                    ShowArchiveCategory();
                }
            }
        }

        protected override void EnterHandler()
        {
            CompanyGridView.EndEdit();
            var signList = new List<SignSettingModel.SignFlowItemModel>();
            foreach (DataGridViewRow row in CompanyGridView.Rows)
            {
                if (!Convert.ToBoolean(row.Cells[SignColumn.Index].Value))
                {
                    continue;
                }
                var company = (CompanyModel)row.Tag;
                int signOrder;
                if (!int.TryParse(Convert.ToString(row.Cells[SignOrderColumn.Index].Value), out signOrder) || signOrder <= 0)
                {
                    MessageBoxDialog.Show(this, $"请填写“{company.CompanyName}”的签章顺序（正整数）", "提示");
                    return;
                }
                signList.Add(new SignSettingModel.SignFlowItemModel { CompanyId = company.Id, SignOrder = signOrder });
            }
            _signSetting.SignList = signList;

            var status = _commandSender.SendAndGetResult<SetSignSettingCommand.StatusModel, SetSignSettingCommand>(new SetSignSettingCommand { InfoId = _infoId, SignSetting = _signSetting }, m => m.ReturnStatus);
            if (status.Code != SetSignSettingCommand.StatusModel.SUCCESSED)
            {
                MessageBoxDialog.Show(this, status.Message, "提示");
                return;
            }
            Tag = _signSetting;
            base.EnterHandler();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            EnterHandler();
        }

        private void ReturnButton_Click(object sender, EventArgs e)
        {
            EscHandler();
        }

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
            this.CompanyGridView = new DataGridView();
            this.SignColumn = new DataGridViewCheckBoxColumn();
            this.CompanyTypeColumn = new DataGridViewTextBoxColumn();
            this.CompanyNameColumn = new DataGridViewTextBoxColumn();
            this.SignOrderColumn = new DataGridViewTextBoxColumn();
            this.ArchiveCategoryLabel = new Label();
            this.ArchiveCategoryTextBox = new TextBox();
            this.ArchiveCategoryButton = new Button();
            this.OkButton = new Button();
            this.ReturnButton = new Button();
            ((ISupportInitialize)(this.CompanyGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // CompanyGridView
            // 
            this.CompanyGridView.AllowUserToAddRows = false;
            this.CompanyGridView.AllowUserToDeleteRows = false;
            this.CompanyGridView.BackgroundColor = SystemColors.Window;
            this.CompanyGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CompanyGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.SignColumn,
            this.CompanyTypeColumn,
            this.CompanyNameColumn,
            this.SignOrderColumn});
            this.CompanyGridView.Location = new Point(12, 12);
            this.CompanyGridView.Name = "CompanyGridView";
            this.CompanyGridView.RowHeadersVisible = false;
            this.CompanyGridView.Size = new Size(560, 260);
            this.CompanyGridView.TabIndex = 0;
            // 
            // SignColumn
            // 
            this.SignColumn.HeaderText = "签章";
            this.SignColumn.Name = "SignColumn";
            this.SignColumn.Width = 50;
            // 
            // CompanyTypeColumn
            // 
            this.CompanyTypeColumn.HeaderText = "单位类型";
            this.CompanyTypeColumn.Name = "CompanyTypeColumn";
            this.CompanyTypeColumn.ReadOnly = true;
            this.CompanyTypeColumn.Width = 110;
            // 
            // CompanyNameColumn
            // 
            this.CompanyNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.CompanyNameColumn.HeaderText = "单位名称";
            this.CompanyNameColumn.Name = "CompanyNameColumn";
            this.CompanyNameColumn.ReadOnly = true;
            // 
            // SignOrderColumn
            // 
            this.SignOrderColumn.HeaderText = "签章顺序";
            this.SignOrderColumn.Name = "SignOrderColumn";
            this.SignOrderColumn.Width = 80;
            // 
            // ArchiveCategoryLabel
            // 
            this.ArchiveCategoryLabel.AutoSize = true;
            this.ArchiveCategoryLabel.Location = new Point(12, 288);
            this.ArchiveCategoryLabel.Name = "ArchiveCategoryLabel";
            this.ArchiveCategoryLabel.Text = "档案分类：";
            // 
            // ArchiveCategoryTextBox
            // 
            this.ArchiveCategoryTextBox.Location = new Point(84, 284);
            this.ArchiveCategoryTextBox.Name = "ArchiveCategoryTextBox";
            this.ArchiveCategoryTextBox.ReadOnly = true;
            this.ArchiveCategoryTextBox.Size = new Size(400, 21);
            this.ArchiveCategoryTextBox.TabIndex = 1;
            // 
            // ArchiveCategoryButton
            // 
            this.ArchiveCategoryButton.Location = new Point(492, 282);
            this.ArchiveCategoryButton.Name = "ArchiveCategoryButton";
            this.ArchiveCategoryButton.Size = new Size(80, 25);
            this.ArchiveCategoryButton.TabIndex = 2;
            this.ArchiveCategoryButton.Text = "选择";
            this.ArchiveCategoryButton.UseVisualStyleBackColor = true;
            this.ArchiveCategoryButton.Click += new EventHandler(this.ArchiveCategoryButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Location = new Point(392, 322);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(85, 30);
            this.OkButton.TabIndex = 3;
            this.OkButton.Text = "确认";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // ReturnButton
            // 
            this.ReturnButton.Location = new Point(487, 322);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new Size(85, 30);
            this.ReturnButton.TabIndex = 4;
            this.ReturnButton.Text = "取消";
            this.ReturnButton.UseVisualStyleBackColor = true;
            this.ReturnButton.Click += new EventHandler(this.ReturnButton_Click);
            // 
            // SignatureSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 364);
            this.Controls.Add(this.CompanyGridView);
            this.Controls.Add(this.ArchiveCategoryLabel);
            this.Controls.Add(this.ArchiveCategoryTextBox);
            this.Controls.Add(this.ArchiveCategoryButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReturnButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignatureSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "签章设置";
            this.Shown += new EventHandler(this.SignatureSettingForm_Shown);
            ((ISupportInitialize)(this.CompanyGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DataGridView CompanyGridView;
        private DataGridViewCheckBoxColumn SignColumn;
        private DataGridViewTextBoxColumn CompanyTypeColumn;
        private DataGridViewTextBoxColumn CompanyNameColumn;
        private DataGridViewTextBoxColumn SignOrderColumn;
        private Label ArchiveCategoryLabel;
        private TextBox ArchiveCategoryTextBox;
        private Button ArchiveCategoryButton;
        private Button OkButton;
        private Button ReturnButton;
    }
}
