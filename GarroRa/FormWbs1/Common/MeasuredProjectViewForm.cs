using GarroRa.Commands.Apis.MeasuredProjects;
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
    /// 查看提取评定数据：一份资料提取出的实测项目及合格率
    /// </summary>
    public class MeasuredProjectViewForm : DialogBase
    {
        private ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();
        private readonly long _projectId;
        private readonly long _infoId;
        private ListView _projectListView;

        public MeasuredProjectViewForm(long projectId, long infoId)
        {
            _projectId = projectId;
            _infoId = infoId;
            Text = "查看提取评定数据";
            ShowIcon = false;
            ShowInTaskbar = false;
            Size = new Size(760, 460);
            _projectListView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                GridLines = true,
            };
            _projectListView.Columns.Add("序号", 50);
            _projectListView.Columns.Add("分部工程", 160);
            _projectListView.Columns.Add("分项工程", 200);
            _projectListView.Columns.Add("实测项目", 180);
            _projectListView.Columns.Add("合格率(%)", 70);
            _projectListView.Columns.Add("权值", 50);
            Controls.Add(_projectListView);
            Load += (s, e) => LoadProjects();
        }

        private void LoadProjects()
        {
            var model = _commandSender.SendAndGetResult<TotalMeasuredProject, GetMeasuredProjectCommand>(
                new GetMeasuredProjectCommand { Ids = new List<long> { _infoId } },
                m => m.ReturnModel);
            var projects = model?.list ?? new List<MeasuredProjectModel>();
            // The server returns the rows in any order; they are shown by their sort number.
            projects.Sort((a, b) => a.SortNo.CompareTo(b.SortNo));
            _projectListView.Items.Clear();
            foreach (var project in projects)
            {
                var item = new ListViewItem(project.SortNo.ToString());
                item.SubItems.Add(project.FenBuProject ?? string.Empty);
                item.SubItems.Add(project.FenXiangProject ?? string.Empty);
                item.SubItems.Add(project.MeasuredItem ?? string.Empty);
                item.SubItems.Add(project.MeasuredPassRate.ToString());
                item.SubItems.Add(project.Weight == 2 ? "关键项" : "一般项");
                _projectListView.Items.Add(item);
            }
        }
    }
}
