using GarroRa.Commands.Apis.InfoVersionHistory;
using GarroRa.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.WinForm.Dialogs;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AppContext = SyroRex.AppContext;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 资料版本历史：按时间从新到旧列出一份资料保存过的版本
    /// </summary>
    public class InfoVersionHistoryForm : DialogBase
    {
        private ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();
        private readonly long _infoId;
        private ListView _historyListView;

        public InfoVersionHistoryForm(long infoId)
        {
            _infoId = infoId;
            Text = "资料版本历史";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(520, 420);
            _historyListView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                GridLines = true,
                MultiSelect = false,
            };
            _historyListView.Columns.Add("版本", 60);
            _historyListView.Columns.Add("修改人", 160);
            _historyListView.Columns.Add("保存时间", 240);
            Controls.Add(_historyListView);
            Load += (s, e) => LoadHistory();
        }

        private void LoadHistory()
        {
            // PageIndex starts at 1; one page as large as possible holds the whole history.
            var histories = _commandSender.SendAndGetResult<List<InfoVersionHistoryModel>, GetInfoVersionHistoryCommand>(
                new GetInfoVersionHistoryCommand { InfoId = _infoId, PageIndex = 1, PageSize = int.MaxValue },
                m => m.ReturnInfoVersionHistorys);
            _historyListView.Items.Clear();
            foreach (var history in histories ?? new List<InfoVersionHistoryModel>())
            {
                var item = new ListViewItem(history.Version.ToString());
                item.SubItems.Add(history.NickName ?? string.Empty);
                item.SubItems.Add(history.CreatedTime.ToString("yyyy-MM-dd HH:mm:ss"));
                item.Tag = history;
                _historyListView.Items.Add(item);
            }
        }
    }
}
