using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Models;
using Newtonsoft.Json;
using SyroRex;
using SyroRex.Bus;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static GarroRa.Utils.InspectionGroupingUtils;
using AppContext = SyroRex.AppContext;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 查看检验结果数据：一份资料提取出的检验结果（按页、行、列列出提取结果和设计值）
    /// </summary>
    public class BaoGaoDanViewForm : Form
    {
        private ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();
        private readonly long _projectId;
        private readonly long _infoId;
        private readonly long _mbNodeId;
        private ListView _valueListView;

        public BaoGaoDanViewForm(long projectId, long infoId, long mbNodeId)
        {
            _projectId = projectId;
            _infoId = infoId;
            _mbNodeId = mbNodeId;
            Text = "查看检验结果数据";
            ShowIcon = false;
            Size = new Size(900, 520);
            _valueListView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                GridLines = true,
            };
            _valueListView.Columns.Add("数据", 70);
            _valueListView.Columns.Add("页", 40);
            _valueListView.Columns.Add("行", 40);
            _valueListView.Columns.Add("列", 40);
            _valueListView.Columns.Add("值", 120);
            _valueListView.Columns.Add("设计值", 120);
            _valueListView.Columns.Add("实测值", 120);
            _valueListView.Columns.Add("偏差值", 120);
            _valueListView.Columns.Add("规定值或允许偏差", 140);
            Controls.Add(_valueListView);
            Load += (s, e) => LoadValues();
        }

        private void LoadValues()
        {
            var reports = _commandSender.SendAndGetResult<List<InfoReportModel>, GetInfoReportCommand>(
                new GetInfoReportCommand { InfoIds = new List<long> { _infoId } },
                m => m.ReturnInfoReports) ?? new List<InfoReportModel>();
            // A record can hold reports of several templates; the one of this record's template
            // is shown, or the first one when none matches.
            var report = reports.Find(m => m.InfoId == _infoId && m.MbId == _mbNodeId) ?? reports.Find(m => m.InfoId == _infoId);
            _valueListView.Items.Clear();
            if (report == null)
            {
                return;
            }
            AddValues("提取结果", report.Content);
            AddValues("设计值", report.DesingValue);
        }

        private void AddValues(string kind, string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            Dictionary<int, Dictionary<string, ProjectDesignValueModel>> sheets;
            try
            {
                sheets = JsonConvert.DeserializeObject<Dictionary<int, Dictionary<string, ProjectDesignValueModel>>>(json);
            }
            catch (JsonException)
            {
                return;
            }
            foreach (var sheet in (sheets ?? new Dictionary<int, Dictionary<string, ProjectDesignValueModel>>()).OrderBy(m => m.Key))
            {
                foreach (var value in (sheet.Value ?? new Dictionary<string, ProjectDesignValueModel>()).Values
                    .Where(m => m != null).OrderBy(m => m.row).ThenBy(m => m.col))
                {
                    var item = new ListViewItem(kind);
                    item.SubItems.Add((sheet.Key + 1).ToString());
                    item.SubItems.Add(value.row.ToString());
                    item.SubItems.Add(value.col.ToString());
                    item.SubItems.Add(value.value ?? string.Empty);
                    item.SubItems.Add(value.valueDesign ?? string.Empty);
                    item.SubItems.Add(value.valueMeasured ?? string.Empty);
                    item.SubItems.Add(value.valueDeviation ?? string.Empty);
                    item.SubItems.Add(value.valueMinMaxDeviation ?? string.Empty);
                    _valueListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 把一页数据中行号在 startRowNum 到 endRowNum 之间（含两端；为空表示不限）的各项的 fieldName
        /// 字段改成 replaceValue，返回实际改变的项数。fieldName 不是可写的文本字段时不改，返回 0。
        /// </summary>
        public static int ReplaceFieldInDict(Dictionary<string, ProjectDesignValueModel> values, string startRowNum, string endRowNum, string fieldName, string replaceValue)
        {
            var property = typeof(ProjectDesignValueModel).GetProperty(fieldName ?? string.Empty);
            if (values == null || property == null || property.PropertyType != typeof(string) || !property.CanWrite)
            {
                return 0;
            }
            int startRow = int.TryParse(startRowNum, out var s) ? s : int.MinValue;
            int endRow = int.TryParse(endRowNum, out var e) ? e : int.MaxValue;
            int count = 0;
            foreach (var value in values.Values)
            {
                if (value == null || value.row < startRow || value.row > endRow)
                {
                    continue;
                }
                if ((string)property.GetValue(value) != replaceValue)
                {
                    property.SetValue(value, replaceValue);
                    count++;
                }
            }
            return count;
        }
    }
}
