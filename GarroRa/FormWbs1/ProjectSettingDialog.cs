using BraroRia.Models;
using GarroRa.Commands.Links;
using SyroRex;
using SyroRex.Bus;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AppContext = SyroRex.AppContext;

namespace GarroRa.FormWbs1
{
    /// <summary>
    /// 工程概况：单位工程的链接设置，逐项列出链接名称和内容，确定时把改过的内容交给调用方保存
    /// </summary>
    public class ProjectSettingDialog : DialogBase
    {
        /// <summary>
        /// 表格类别
        /// </summary>
        public enum TableType
        {
            /// <summary>
            /// 公路
            /// </summary>
            GongLu,
        }

        private ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();
        private readonly Func<string, string> _loadValueFunc;
        private readonly Action<Form, Dictionary<string, string>> _saveValuesAction;
        private readonly bool _onlyFilled;
        private readonly Dictionary<string, string> _loadedValues = new Dictionary<string, string>();
        private DataGridView _settingGridView;

        /// <param name="tableType">表格类别</param>
        /// <param name="title">窗口标题</param>
        /// <param name="onlyFilled">为 true 时只列出已有内容的链接</param>
        /// <param name="loadValueFunc">按链接Id取内容</param>
        /// <param name="saveValuesAction">确定时保存改过的内容（链接Id到内容）</param>
        /// <param name="showAllButton">是否显示“全部链接”按钮</param>
        /// <param name="showAllAction">点“全部链接”时调用（本窗口先关闭）</param>
        public ProjectSettingDialog(TableType tableType, string title, bool onlyFilled, Func<string, string> loadValueFunc,
            Action<Form, Dictionary<string, string>> saveValuesAction, bool showAllButton = false, Action showAllAction = null)
        {
            _loadValueFunc = loadValueFunc;
            _saveValuesAction = saveValuesAction;
            _onlyFilled = onlyFilled;
            Text = title;
            ShowIcon = false;
            ShowInTaskbar = false;
            Size = new Size(720, 520);
            _settingGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells,
            };
            _settingGridView.Columns.Add(new DataGridViewTextBoxColumn { Name = "LinkName", HeaderText = "名称", ReadOnly = true, Width = 220 });
            _settingGridView.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "LinkValue",
                HeaderText = "内容",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                DefaultCellStyle = new DataGridViewCellStyle { WrapMode = DataGridViewTriState.True },
            });
            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 44, Width = ClientSize.Width };
            var okButton = new Button { Text = "确定", Size = new Size(80, 28), Location = new Point(520, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var cancelButton = new Button { Text = "取消", Size = new Size(80, 28), Location = new Point(610, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            okButton.Click += (s, e) => EnterHandler();
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);
            if (showAllButton && showAllAction != null)
            {
                var allButton = new Button { Text = "全部链接", Size = new Size(90, 28), Location = new Point(12, 8) };
                allButton.Click += (s, e) =>
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    showAllAction();
                };
                buttonPanel.Controls.Add(allButton);
            }
            Controls.Add(_settingGridView);
            Controls.Add(buttonPanel);
            CancelButton = cancelButton;
            Load += (s, e) => LoadSettings();
        }

        /// <summary>
        /// 回车保存：表格自己处理回车（提交编辑、换行），所以在它之前取回车
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                EnterHandler();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void LoadSettings()
        {
            var links = _commandSender.SendAndGetResult<List<LinkNodeModel>, GetLinksCommand>(new GetLinksCommand(), m => m.ReturnLinks) ?? new List<LinkNodeModel>();
            links = links.FindAll(m => m.Type == LinkNodeType.Link);
            links.Sort((a, b) => a.SortNo.CompareTo(b.SortNo));
            foreach (var link in links)
            {
                var value = _loadValueFunc(link.Id) ?? string.Empty;
                if (_onlyFilled && value.Length == 0)
                {
                    continue;
                }
                _loadedValues[link.Id] = value;
                var rowIndex = _settingGridView.Rows.Add(link.Name, value);
                _settingGridView.Rows[rowIndex].Tag = link.Id;
            }
        }

        protected override void EnterHandler()
        {
            _settingGridView.EndEdit();
            var changed = new Dictionary<string, string>();
            foreach (DataGridViewRow row in _settingGridView.Rows)
            {
                var linkId = (string)row.Tag;
                var value = Convert.ToString(row.Cells["LinkValue"].Value) ?? string.Empty;
                if (_loadedValues[linkId] != value)
                {
                    changed[linkId] = value;
                }
            }
            _saveValuesAction(this, changed);
            DialogResult = DialogResult.OK;
        }
    }
}
