using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Check;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.MbForms;
using GarroRa.Forms;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using NortaNia;
using SyroRex.Bus;
using SyroRex.WinForm.UserControls;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// Commands the template tree and the main window send, over NYCCPApp.Program's setup against the stand-in
    /// server. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class MbFormCommandTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();
        private readonly MainForm _mainForm;
        private readonly ICommandSender _bus;

        public MbFormCommandTests()
        {
            _mainForm = _server.SetupProgram(out _);
            _bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
        }

        public void Dispose()
        {
            _mainForm.Dispose();
            _server.Dispose();
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private void ShowMainForm(Func<bool> until)
        {
            _mainForm.Show();
            var end = DateTime.Now.AddSeconds(30);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void BaoYanDanNode_OpensItsSavedTableOrABlankOne_AsExcel()
        {
            var cell = CellUtils.GetCellFromPool(CellUtils.GetBlankCellContent());
            cell.SetCellString(1, 1, 0, "检查项目");
            var saved = _bus.SendAndGetResult(new CreateNodeCommand { NodeType = BaoYanDanType.BaoYanDan, Title = "报验单", CellData = CellUtils.GetContent(cell) }, m => m.ReturnNode);
            CellUtils.ReleaseCellToPool(cell);
            var unsaved = _bus.SendAndGetResult(new CreateNodeCommand { NodeType = BaoYanDanType.BaoYanDan, Title = "空报验单" }, m => m.ReturnNode);

            Assert.True(_bus.SendAndGetResult(new GetCheckTableCommand { BaoYanDanId = saved.Id }, m => m.IsExit));
            var data = _bus.SendAndGetResult(new GetCheckCellDataCommand { BaoYanDanId = saved.Id }, m => m.ReturnCheckCellData);
            var grid = (DataGridView)ExcelFormCreator.CreateExcelForm(null, data);
            Assert.Equal("检查项目", grid.Rows[0].Cells[0].Value);

            Assert.False(_bus.SendAndGetResult(new GetCheckTableCommand { BaoYanDanId = unsaved.Id }, m => m.IsExit));
            var blank = _bus.SendAndGetResult(new GetCheckCellDataByMbCommand { BaoYanDan = unsaved }, m => m.ReturnCheckCellData);
            Assert.DoesNotContain(((DataGridView)ExcelFormCreator.CreateExcelForm(null, blank)).Rows.Cast<DataGridViewRow>()
                .SelectMany(r => r.Cells.Cast<DataGridViewCell>()), c => !string.IsNullOrEmpty(c.Value as string));
        }

        /// <summary>
        /// 工程概况: the base data's links of the current unit project; 确定 lies inside the dialog, and Enter, taken before
        /// the grid's own, saves a changed one to the server.
        /// </summary>
        [Fact]
        public void ProjectSetting_SavesTheChangedLinkOfTheCurrentUnitProject()
        {
            foreach (var command in _bus.SendAndGetResult(new Report2Command { RequestIndex = 1 }, m => m.ReturnCommandInfos))
            {
                _bus.Send(new ExecuteClientCommand { ClientCommand = command });
            }
            ShowMainForm(() => _mainForm.Text.Contains("1#楼"));
            var names = new string[0];
            var okInside = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<global::GarroRa.FormWbs1.ProjectSettingDialog>().FirstOrDefault(m => m.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    var grid = Field<DataGridView>(dialog, "_settingGridView");
                    names = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                    grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "建设单位").Cells[1].Value = "某建设集团";
                    var ok = dialog.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "确定");
                    okInside = ok.Right <= ok.Parent.ClientSize.Width;
                    var msg = new Message();
                    typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { msg, Keys.Enter });
                };
                timer.Start();
                _bus.Send(new ShowProjectSettingFormCommand { IsNullProject = true });
            }

            Assert.Contains("工程名称", names);
            Assert.True(okInside);
            var end = DateTime.Now.AddSeconds(10);
            string value = null;
            while (value != "某建设集团" && DateTime.Now < end)
            {
                _bus.SendAndGetResult(new GetLinkSettingsCommand { UnitProjectId = 1 }, m => m.ReturnLinkAndSettings)?.TryGetValue("a2", out value);
            }
            Assert.Equal("某建设集团", value);
        }

        /// <summary>An edit attempt on a read-only template brings the template tab back with the node selected.</summary>
        [Fact]
        public void ShowMbInfoPanel_SelectsTheTemplateTabAndNode()
        {
            var mbTab = Field<TabPage>(_mainForm, "MbTabPage");
            ShowMainForm(() => mbTab.Controls.OfType<MbForm>().Any(f => Field<MyTreeView>(f, "MbTreeView").Nodes.Find("mbnode_7", true).Length > 0));
            var tree = Field<MyTreeView>(mbTab.Controls.OfType<MbForm>().Single(), "MbTreeView");
            var tabs = Field<TabControl>(_mainForm, "LeftTab1");
            tabs.SelectedTab = Field<TabPage>(_mainForm, "PackageTabPage");

            _bus.Send(new ShowMbInfoPanelCommand { ShowMb = true, MbNodeId = 7 });

            Assert.Same(mbTab, tabs.SelectedTab);
            Assert.Equal(7, ((MbNodeModel)tree.CurrentNode.Tag).Id);
        }
    }
}
