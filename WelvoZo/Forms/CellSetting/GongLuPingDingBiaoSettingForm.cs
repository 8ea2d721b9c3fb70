using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.Utils;
using BraroRia.GongLus;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 公路评定表设置：评定项目及其实测得分、合格率、合格判定、平均值位置，随机区域、随机数和框的类型。
    /// GongLuUtils.SavePingDingBiao checks that there are projects and that numbers are unique.
    /// </summary>
    public class GongLuPingDingBiaoSettingForm : GongLuSettingFormBase<PingDingBiaoProject>
    {
        public GongLuPingDingBiaoSettingForm(ICommandSender commandSender, ILogFactory logFactory)
            : base(commandSender, logFactory, "评定表设置")
        {
            this.Name = "GongLuPingDingBiaoSettingForm";
            AddTextColumn("项目名称", "Name", 150F);
            AddTextColumn("编号", "Number", 60F);
            AddPositionColumn("项目位置", m => m.Position, (m, v) => m.Position = v);
            AddPositionColumn("实测得分位置", m => m.RecordPosition, (m, v) => m.RecordPosition = v);
            AddPositionColumn("合格率位置", m => m.PassRatePosition, (m, v) => m.PassRatePosition = v);
            AddPositionColumn("合格判定位置", m => m.PassDescriptionPosition, (m, v) => m.PassDescriptionPosition = v);
            AddPositionColumn("平均值位置", m => m.AverageValuePosition, (m, v) => m.AverageValuePosition = v);
            AddAreaColumn("随机区域", m => m.RandomArea, (m, v) => m.RandomArea = v);
            AddEditColumn("随机数", m => m.RandomSetting == null ? string.Empty : $"{m.RandomSetting.MinValue};{m.RandomSetting.StartValue};{m.RandomSetting.EndValue};{m.RandomSetting.MaxValue}", EditRandomSetting);
            AddEditColumn("框类型", m => EnumUtils.GetDisplay(m.FrameType), EditFrameType, 60F);
            AddPositionColumn("名称后缀位置", m => m.NameSuffixPosition, (m, v) => m.NameSuffixPosition = v);
            AddPositionColumn("随机数文字位置", m => m.RandomTextPosition, (m, v) => m.RandomTextPosition = v);
            AddPositionColumn("分部名称后缀位置", m => m.SubPageNameSuffixPosition, (m, v) => m.SubPageNameSuffixPosition = v);
            AddPositionColumn("分部随机数文字位置", m => m.SubPageRandomTextPosition, (m, v) => m.SubPageRandomTextPosition = v);
        }

        protected override List<PingDingBiaoProject> LoadProjects(AxCell cell)
        {
            return GongLuUtils.GetPingDingBiao(cell)?.Projects ?? new List<PingDingBiaoProject>();
        }

        protected override void SaveProjects(AxCell cell, List<PingDingBiaoProject> projects)
        {
            GongLuUtils.SavePingDingBiao(cell, new PingDingBiaoModel() { Projects = projects });
        }

        protected override void ClearProjects(AxCell cell)
        {
            GongLuUtils.ClearPingDingBiao(cell);
        }

        protected override PingDingBiaoProject CreateProject(CellPosition position, string name)
        {
            return new PingDingBiaoProject()
            {
                Name = name,
                Position = position,
                FrameType = PingDingBiaoFrameType.DeviationValue,
            };
        }

        protected override CellPosition GetProjectPosition(PingDingBiaoProject project)
        {
            return project.Position;
        }

        private void EditFrameType(List<PingDingBiaoProject> projects)
        {
            using (var dialog = new GongLuPageFrameTypeEditDialog(projects[0].FrameType))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
                        project.FrameType = dialog.FrameType;
                    }
                }
            }
        }

        private void EditRandomSetting(List<PingDingBiaoProject> projects)
        {
            var setting = projects[0].RandomSetting;
            using (var dialog = new JianPageRandomEditDialog(setting?.StartValue, setting?.EndValue, setting?.MinValue, setting?.MaxValue))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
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
    }
}
