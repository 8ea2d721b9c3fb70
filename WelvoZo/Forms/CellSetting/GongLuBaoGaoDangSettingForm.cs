using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using BraroRia.GongLus;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 公路报告单设置：容量、检测项目及其位置、数值区域、区域类型、随机数和各容量的数量设置。
    /// The capacity list is one name per line; the amount column shows and edits the setting of
    /// the capacity chosen above the grid. GongLuUtils.SaveBaoGaoDang checks the whole model.
    /// </summary>
    public class GongLuBaoGaoDangSettingForm : GongLuSettingFormBase<BaoGaoDangProject>
    {
        private Label CapacityLabel;
        private TextBox CapacityTextBox;
        private Label CurrentCapacityLabel;
        private ComboBox CurrentCapacityComboBox;

        public GongLuBaoGaoDangSettingForm(ICommandSender commandSender, ILogFactory logFactory)
            : base(commandSender, logFactory, "报告单设置")
        {
            InitializeSettingPanel();
            AddTextColumn("项目名称", "Name", 150F);
            AddTextColumn("编号", "Number", 60F);
            AddPositionColumn("项目位置", m => m.Position, (m, v) => m.Position = v);
            AddAreaColumn("数值区域", m => m.RandomArea, (m, v) => m.RandomArea = v);
            AddEditColumn("区域类型", m => EnumUtils.GetDisplay(m.ValueAreaType), EditValueAreaType);
            AddEditColumn("随机数", m => m.RandomSetting == null ? string.Empty : $"{m.RandomSetting.MinValue};{m.RandomSetting.StartValue};{m.RandomSetting.EndValue};{m.RandomSetting.MaxValue}", EditRandomSetting);
            AddCheckColumn("用户随机数", "UserRandom");
            AddEditColumn("容量数量", m => AmountSettingText(GetCurrentAmountSetting(m)), EditAmountSetting);
            AddPositionColumn("设计值位置", m => m.DesignValuePosition, (m, v) => m.DesignValuePosition = v);
            AddCheckColumn("求平均", "IsAverage");
            AddPositionColumn("平均值位置", m => m.AverageValuePosition, (m, v) => m.AverageValuePosition = v);
            AddPositionColumn("名称后缀位置", m => m.NameSuffixPosition, (m, v) => m.NameSuffixPosition = v);
            AddPositionColumn("随机数文字位置", m => m.RandomTextPosition, (m, v) => m.RandomTextPosition = v);
        }

        protected override List<BaoGaoDangProject> LoadProjects(AxCell cell)
        {
            var model = GongLuUtils.GetBaoGaoDang(cell);
            var capacityNames = model?.Capacities?.Mapping(m => m.Name) ?? new List<string>();
            CapacityTextBox.Text = string.Join(Environment.NewLine, capacityNames.ToArray());
            LoadCapacities();
            return model?.Projects ?? new List<BaoGaoDangProject>();
        }

        protected override void SaveProjects(AxCell cell, List<BaoGaoDangProject> projects)
        {
            GongLuUtils.SaveBaoGaoDang(cell, new BaoGaoDangModel()
            {
                Capacities = GetCapacityNames().Mapping(m => new CapacityModel() { Name = m }),
                Projects = projects,
            });
        }

        protected override void ClearProjects(AxCell cell)
        {
            GongLuUtils.ClearBaoGaoDang(cell);
        }

        /// <summary>
        /// 新项目：实测值偏差值区域，数量设置为空
        /// </summary>
        protected override BaoGaoDangProject CreateProject(CellPosition position, string name)
        {
            return new BaoGaoDangProject()
            {
                Name = name,
                Position = position,
                ValueAreaType = BaoGaoDangValueAreaType.MeasuredDeviationValue,
                CapacityAmountSettings = new Dictionary<string, AmountSetting>(),
            };
        }

        protected override CellPosition GetProjectPosition(BaoGaoDangProject project)
        {
            return project.Position;
        }

        private List<string> GetCapacityNames()
        {
            var names = new List<string>();
            foreach (var line in CapacityTextBox.Lines)
            {
                var name = line.Trim();
                if (name.Length > 0 && !names.Contains(name))
                {
                    names.Add(name);
                }
            }
            return names;
        }

        private void LoadCapacities()
        {
            var selected = CurrentCapacityComboBox.SelectedItem as string;
            CurrentCapacityComboBox.Items.Clear();
            foreach (var name in GetCapacityNames())
            {
                CurrentCapacityComboBox.Items.Add(name);
            }
            if (CurrentCapacityComboBox.Items.Count > 0)
            {
                CurrentCapacityComboBox.SelectedIndex = Math.Max(selected != null ? CurrentCapacityComboBox.Items.IndexOf(selected) : -1, 0);
            }
            ProjectGridView.Refresh();
        }

        private AmountSetting GetCurrentAmountSetting(BaoGaoDangProject project)
        {
            var capacity = CurrentCapacityComboBox.SelectedItem as string;
            AmountSetting setting = null;
            if (capacity != null && project.CapacityAmountSettings != null)
            {
                project.CapacityAmountSettings.TryGetValue(capacity, out setting);
            }
            return setting;
        }

        private static string AmountSettingText(AmountSetting setting)
        {
            if (setting == null)
            {
                return string.Empty;
            }
            switch (setting.Type)
            {
                case AmountSettingType.Multiple:
                    return $"{setting.Multiple}倍,不小于{setting.MinAmount}";
                case AmountSettingType.Amount:
                    return setting.Amount?.ToString();
                case AmountSettingType.Between:
                    return $"两井之间{setting.Amount}";
                case AmountSettingType.Expression:
                    return setting.Expression;
                default:
                    return "计数";
            }
        }

        private void EditAmountSetting(List<BaoGaoDangProject> projects)
        {
            var capacity = CurrentCapacityComboBox.SelectedItem as string;
            if (capacity == null)
            {
                throw new SyroRex.Exceptions.BizException("请先填写容量");
            }
            using (var dialog = new GongLuPageCheckNumberEditDialog(GetCurrentAmountSetting(projects[0])))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
                        if (project.CapacityAmountSettings == null)
                        {
                            project.CapacityAmountSettings = new Dictionary<string, AmountSetting>();
                        }
                        project.CapacityAmountSettings[capacity] = dialog.AmountSetting;
                    }
                }
            }
        }

        private void EditValueAreaType(List<BaoGaoDangProject> projects)
        {
            using (var dialog = new GongLuPageRandomAreaTypeEditDialog(projects[0].ValueAreaType))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
                        project.ValueAreaType = dialog.RandomAreaType;
                    }
                }
            }
        }

        private void EditRandomSetting(List<BaoGaoDangProject> projects)
        {
            var setting = projects[0].RandomSetting;
            using (var dialog = new JianPageRandomEditDialog(setting?.StartValue, setting?.EndValue, setting?.MinValue, setting?.MaxValue))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
                        // A percentage flag already set on a project is kept.
                        project.RandomSetting = new RandomSetting()
                        {
                            StartValue = dialog.StartValue,
                            EndValue = dialog.EndValue,
                            MinValue = dialog.MinValue,
                            MaxValue = dialog.MaxValue,
                            IsPercenty = project.RandomSetting?.IsPercenty ?? false,
                        };
                    }
                }
            }
        }

        private void InitializeSettingPanel()
        {
            this.CapacityLabel = new Label();
            this.CapacityTextBox = new TextBox();
            this.CurrentCapacityLabel = new Label();
            this.CurrentCapacityComboBox = new ComboBox();
            this.CapacityLabel.AutoSize = true;
            this.CapacityLabel.Location = new Point(8, 10);
            this.CapacityLabel.Text = "容量（每行一个）";
            this.CapacityTextBox.Location = new Point(110, 6);
            this.CapacityTextBox.Multiline = true;
            this.CapacityTextBox.Name = "CapacityTextBox";
            this.CapacityTextBox.ScrollBars = ScrollBars.Vertical;
            this.CapacityTextBox.Size = new Size(260, 52);
            this.CapacityTextBox.Leave += (s, e) => LoadCapacities();
            this.CurrentCapacityLabel.AutoSize = true;
            this.CurrentCapacityLabel.Location = new Point(390, 10);
            this.CurrentCapacityLabel.Text = "数量设置的容量";
            this.CurrentCapacityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CurrentCapacityComboBox.Location = new Point(480, 6);
            this.CurrentCapacityComboBox.Name = "CurrentCapacityComboBox";
            this.CurrentCapacityComboBox.Size = new Size(160, 20);
            this.CurrentCapacityComboBox.SelectedIndexChanged += (s, e) => ProjectGridView.Refresh();
            this.SettingPanel.Controls.Add(this.CapacityLabel);
            this.SettingPanel.Controls.Add(this.CapacityTextBox);
            this.SettingPanel.Controls.Add(this.CurrentCapacityLabel);
            this.SettingPanel.Controls.Add(this.CurrentCapacityComboBox);
            this.SettingPanel.Size = new Size(900, 64);
            this.Name = "GongLuBaoGaoDangSettingForm";
        }
    }
}
