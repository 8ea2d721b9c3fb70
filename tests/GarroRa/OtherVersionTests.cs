using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.FormWbs1;
using GarroRa.Models;
using GarroRa.Commands2.MbForms;
using GarroRa.Events.Mbs;
using GarroRa.Utils;
using Newtonsoft.Json.Linq;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using Xunit;
using OtherMbForm = GarroRa.Forms2.MbForm;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// A class of another version that the main version calls: the main window's template-tree right tab is the
    /// other version's GarroRa.Forms2.MbForm, created and registered by the main window. Runs the start against the
    /// stand-in project API server, whose project is given that right tab. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class OtherVersionTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();

        public OtherVersionTests()
        {
            // The seeded project's right tabs get the template tree (TabType 1) before the program starts.
            _server.Stop();
            var file = Path.Combine(_server.DataFolder, "db", "projects.json");
            var db = JObject.Parse(File.ReadAllText(file));
            ((JArray)db["Items"][0]["RightTabs"]).Add(new JObject { ["TabType"] = 1, ["Key"] = "MbTree", ["Name"] = "模板" });
            File.WriteAllText(file, db.ToString());
            _server.Start();
        }

        public void Dispose() => _server.Dispose();

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        [Fact]
        public void MainWindow_MbTreeRightTab_MakesTablesAsTheMainTreeAndLeavesItsCommandsToIt()
        {
            var mainForm = _server.SetupProgram(out var openData);
            var bus = (InProcessBus)SyroRex.AppContext.Container.GetObject<ICommandSender>();
            try
            {
                // Shown, the main window puts the right-tab MbForm in its tab and registers it; the form loads the
                // project's official templates through the bus. Though its tab is not shown, the tree is made on the UI
                // thread (so it draws) and the loading overlay goes.
                mainForm.Show();
                OtherMbForm mbForm = null;
                TreeNode tableNode = null;
                var until = DateTime.Now.AddSeconds(30);
                while ((tableNode == null || AllControls(mbForm).OfType<TransparentPanel>().Any()) && DateTime.Now < until)
                {
                    Application.DoEvents();
                    mbForm = AllControls(mainForm).OfType<OtherMbForm>().SingleOrDefault();
                    tableNode = mbForm == null ? null : AllControls(mbForm).OfType<TreeView>().Single().Nodes.Find("mbnode_3", true).SingleOrDefault();
                }
                Assert.Equal("图纸会审记录", tableNode?.Text);
                Assert.False(tableNode.TreeView.InvokeRequired);
                Assert.Empty(AllControls(mbForm).OfType<TransparentPanel>());

                // 新建表格 on the right tab makes the table as the main template tree does: the node becomes the
                // current template, then the add-table command goes to the unit-project form.
                var changes = new EventLog<ChangeMbNodeEvent>();
                bus.Register(changes);
                var adds = new AddTableRecorder();
                bus.Register(adds);
                var messages = new List<string>();
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) => Application.OpenForms.OfType<MessageBoxDialog>().ToList().ForEach(m =>
                    {
                        messages.Add(m.Text);
                        m.Close();
                    });
                    timer.Start();
                    typeof(OtherMbForm).GetMethod("AddTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mbForm, new object[] { tableNode, false });
                    until = DateTime.Now.AddSeconds(10);
                    while (adds.Received.Count == 0 && messages.Count == 0 && DateTime.Now < until)
                    {
                        Application.DoEvents();
                    }
                }
                Assert.Empty(messages);
                Assert.Single(adds.Received);
                Assert.Equal(3, changes.Received.Single().Node.Id);

                // Registered after the main template tree, the right-tab form leaves ShowMbSelectCommand to it: the
                // template page opens with the main tree's script object.
                object hostObject = null;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<WebBrowserForm>().FirstOrDefault(m => m.Visible);
                        if (dialog != null)
                        {
                            hostObject = AllControls(dialog).OfType<WebBrowser>().Single().ObjectForScripting;
                            dialog.Close();
                        }
                    };
                    timer.Start();
                    bus.Send(new ShowMbSelectCommand());
                }
                Assert.IsType<global::GarroRa.Forms.MbForm.MbSelectPageBrowserScriptExecuter>(hostObject);
            }
            finally
            {
                mainForm.Hide();
                mainForm.Dispose();
            }
        }

        /// <summary>
        /// On an attached sheet the values of a group are read from the row whose point number (right of the values)
        /// is the one searched, wherever it stands in the group.
        /// </summary>
        [Fact]
        public void WbsForm_AttachedSheetValues_AreReadFromTheRowOfTheSearchedPoint()
        {
            var form = (global::GarroRa.FormWbs1.WbsForm)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(global::GarroRa.FormWbs1.WbsForm));
            GC.SuppressFinalize(form);
            var group = new InspectionGroupingUtils.Group();
            group.Results["实测值"] = new InspectionGroupingUtils.ProjectValueModel { startrow = 10, endrow = 12, startcol = 2, endcol = 3 };
            var groups = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> { { 1, new Dictionary<string, InspectionGroupingUtils.Group> { { "1", group } } } };
            Func<int, int, int, string> getCellString = (col, row, sheet) => col == 4 ? "K" + row : col + "/" + row;

            var values = (Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>>)typeof(global::GarroRa.FormWbs1.WbsForm)
                .GetMethod("BuildProjectValuesTwo", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { groups, getCellString, "实测值", new[] { "K11" }, "实测值", null });

            Assert.Equal(new[] { "2/11", "3/11" }, values[1].Values.Select(m => m.value).ToArray());
        }

        /// <summary>
        /// A table that fails to be read for the evaluation table is reported, and the selector stays open instead of
        /// closing as if the fill had run.
        /// </summary>
        [Fact]
        public void PingDingBiao_TableThatFails_IsReportedAndTheSelectorStaysOpen()
        {
            var executer = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(ParameterDesignForm.PingDingBiaoWebBrowserScriptExecuter));
            var bus = GarroRaStart.NewBus();
            bus.Register(new TableSource());
            var closed = false;
            var fields = typeof(ParameterDesignForm.PingDingBiaoWebBrowserScriptExecuter);
            fields.GetField("_commandSender", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(executer, bus);
            fields.GetField("_interactor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(executer, new ShowWbstwoSelectorCommand.Interactor { CloseAction = () => closed = true });
            // The evaluation table open in the form has no evaluation settings, so reading a table for it fails.
            fields.GetProperty("Cell").SetValue(executer, NortaNia.CellUtils.GetCell(TableSource.Blank));
            var messages = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Application.OpenForms.OfType<MessageBoxDialog>().ToList().ForEach(m =>
                {
                    messages.Add(m.Text);
                    m.Close();
                });
                timer.Start();
                fields.GetMethod("SelectNodes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(executer, new object[] { new List<InfoModel> { new InfoModel { Id = 5 } } });
            }

            Assert.Single(messages);
            Assert.False(closed);
        }

        private class TableSource : ICommandHandler<GetInfoReportCommand>, ICommandHandler<GetInfoCommand>, ICommandHandler<GetSettingsCommand>, ICommandHandler<GetInfoCellDataCommand>
        {
            public static readonly byte[] Blank = NortaNia.CellUtils.GetContent(NortaNia.CellUtils.GetCell(null));

            public void Handle(GetInfoReportCommand command) => command.ReturnInfoReports = new List<InfoReportModel>();
            public void Handle(GetInfoCommand command) => command.ReturnInfo = new InfoModel { Id = command.InfoId };
            public void Handle(GetSettingsCommand command) => command.ReturnSetting = new GetSettingsCommand.Setting();
            public void Handle(GetInfoCellDataCommand command) => command.ReturnCellData = Blank;
        }

        private class AddTableRecorder : ICommandHandler<ShowAddTableCommand>
        {
            public readonly List<ShowAddTableCommand> Received = new List<ShowAddTableCommand>();

            public void Handle(ShowAddTableCommand command)
            {
                Received.Add(command);
            }
        }
    }
}
