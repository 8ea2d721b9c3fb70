using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Check;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.MbForms;
using GarroRa.Events.Mbs;
using GarroRa.Forms;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.WinForm.Forms.PopUpTips;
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

        private MbForm MbFormOf() => Field<TabPage>(_mainForm, "MbTabPage").Controls.OfType<MbForm>().SingleOrDefault();

        private MyTreeView MbTree(string name = "MbTreeView") => MbFormOf() == null ? null : Field<MyTreeView>(MbFormOf(), name);

        /// <summary>A self-made template opens (no lasting 加载中...), and the unit-project tree is told to follow it.</summary>
        [Fact]
        public void SelfTemplateNode_OpensAndTheUnitProjectTreeFollows()
        {
            var self = _bus.SendAndGetResult(new global::GarroRa.Commands2.SelfMbs.CreateNodeCommand { NodeType = MbNodeType.Shi, Title = "自建表" }, m => m.ReturnNode);
            var changed = new EventLog<ChangeMbNodeEvent>();
            ((InProcessBus)_bus).Register(changed);
            ShowMainForm(() => MbTree()?.Nodes.Find("selfmbnode_" + self.Id, true).Length > 0);

            MbTree().SetCurrentNode(MbTree().Nodes.Find("selfmbnode_" + self.Id, true)[0], true);
            var end = DateTime.Now.AddSeconds(15);
            while (!changed.Received.Any(m => m.Node?.Id == self.Id) && DateTime.Now < end)
            {
                Application.DoEvents();
            }

            var node = changed.Received.Single(m => m.Node != null).Node;
            Assert.Equal(self.Id, node.Id);
            Assert.False(node.OfficialMb);
        }

        /// <summary>已做: the official part lists the used tables, and a self template is not marked by an official table of the same id.</summary>
        [Fact]
        public void HadTableTree_ListsUsedOfficialTablesAndMatchesSelfTemplatesByKind()
        {
            _bus.Send(new global::GarroRa.Commands2.SelfMbs.CreateNodeCommand { NodeType = MbNodeType.Shi, Title = "自建表一" });
            var self = _bus.SendAndGetResult(new global::GarroRa.Commands2.SelfMbs.CreateNodeCommand { NodeType = MbNodeType.Shi, Title = "自建表二" }, m => m.ReturnNode);
            ShowMainForm(() => _mainForm.Text.Contains("1#楼") && MbTree()?.Nodes.Find("selfmbnode_" + self.Id, true).Length > 0);
            // an official table made from the official node with the self template's id
            _bus.SendAndGetResult(new NewInfoCommand { TablePackageItem = new TablePackageItemModel { MbNodeId = self.Id, OfficialMb = true }, Name = "一层" }, m => m.ReturnNewInfo);

            // the 已做 tree's reload (the button also resizes the main window's splitters, which a small Xvfb screen cannot take)
            typeof(MbForm).GetMethod("ReloadHasTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MbFormOf(), null);
            var hadTable = MbTree("MBForHasTableTreeView");
            var end = DateTime.Now.AddSeconds(15);
            while (hadTable.Nodes.Find("mbnode_" + self.Id, true).Length == 0 && DateTime.Now < end)
            {
                Application.DoEvents();
            }

            Assert.Single(hadTable.Nodes.Find("mbnode_" + self.Id, true));
            Assert.Empty(hadTable.Nodes.Find("selfmbnode_" + self.Id, true));
        }

        /// <summary>A second submit while the submit window is open shows the new page and mode, in one window.</summary>
        [Fact]
        public void SubmitPopUp_ASecondSubmitShowsItsOwnPageAndMode()
        {
            ShowMainForm(() => true);
            _bus.Send(new ShowPopUpWindowsCommand { WindowsKey = "submitinfos", Title = "提交文件", Url = "about:blank?ids=1&withSign=False" });
            _bus.Send(new ShowPopUpWindowsCommand { WindowsKey = "submitinfos", Title = "提交签章", Url = "about:blank?ids=2&withSign=True" });

            var window = Application.OpenForms.OfType<PopUpWindows>().Single(m => !m.IsDisposed && m.Visible);
            Assert.Equal("提交签章", window.Text);
            Assert.Equal("about:blank?ids=2&withSign=True", Field<string>(window, "_url"));
            window.Close();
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
