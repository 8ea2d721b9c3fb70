using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using BraroRia.Handlers;
using BraroRia.Models;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Mbs;
using GarroRa.Forms;
using GarroRa.Forms.Common;
using GarroRa.Handlers;
using GarroRa.Handlers.Apis;
using GarroRa.Handlers2;
using GarroRa.Models;
using Newtonsoft.Json.Linq;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Forms.Centers;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// UnitProjectForm made and joined as the start makes it (handlers, CenterForm and the form on one bus),
    /// against a test project API. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class UnitProjectFormTests
    {
        private const string Info = "api/project/1/info/";
        private readonly List<string> _messages = new List<string>();
        private TestApiServer _api;

        [Fact]
        public void TableFromTemplate_IsCreatedRenamedAndDeleted()
        {
            using (var api = _api = new TestApiServer())
            {
                api.Reply(Info + "infos", "[]");
                api.Reply(Info + "folders", "[]");
                api.Reply(Info + "infoPackages", "[]");
                api.Reply("api/project/1/common/getLinkSettings", "{}");
                api.Reply("api/project/1/mb/getNode", "{\"Id\":30,\"NodeType\":" + (int)MbNodeType.Jian + ",\"Title\":\"检验批表\",\"TableName\":\"检验批表\",\"TableNumber\":\"T-1\"}");
                api.Reply("api/project/1/common/getTempFileUploadInfo", "{\"PutUrl\":\"" + api.Root + "files/t1\",\"FilePath\":\"tmp/t1\"}");
                api.Reply("files/t1", "");
                api.Reply(Info + "add", "{\"Id\":501,\"TableCellFileId\":601}");
                api.Reply(Info + "updateTitle", "null");
                api.Reply(Info + "trash", "null");

                var bus = GarroRaStart.NewBus();
                var container = (global::GarroRa.Utils.SpringContainer)SyroRex.AppContext.Container;
                container.RegisterSignleton<IWebViewFactory, IEWebViewFactory>(new IEWebViewFactory());
                var ui = new Form();
                IntPtr handle = ui.Handle;
                CellUtils.SetUIControl(ui);
                foreach (var handler in new object[]
                {
                    new ApiHandlers(api.ApiUrl, "tk", 1), new InfoApiHandlers(api.ApiUrl, "tk", 1), new ProjectHandlers(),
                    new IdentityHandlers(), new AppSettingHandlers(new Dictionary<string, string>()), new MbHandlers(),
                    new UnitProjectDataHandlers(), new InfoChangedCellHandlers(1), new InfoCellHandlers(1), new LinkHandlers(),
                    new InfoDataHandlers(), new TemplateFileHandlers(), new CommonHandlers(), new OtherHandlers(), new LinkCommandHandlers(code => null),
                    new MainWindowCommands()
                })
                {
                    bus.Register(handler);
                }
                bus.Send(new SetProjectCommand { ProjectId = 1, ProjectName = "P", UnitProjects = new List<UnitProjectModel> { new UnitProjectModel { Id = 1, Name = "U1" } } });
                bus.Send(new UpdateUnitProjectPermissionCommand { UnitProjectId = 1, AllowEdit = true, AllowDesign = true });
                bus.Send(new SetCurrentUnitProjectCommand { Id = 1, Name = "U1" });
                bus.Send(new SaveStationStateCommand { IsTrialPackage = true });
                var center = new CenterForm(false, container, () => new List<LinkNodeModel>(), code => code);
                bus.Register(center);
                center.Show();

                var answer = new Timer { Interval = 50 };
                answer.Tick += (s, e) => AnswerDialogs(_messages, "二层");
                answer.Start();
                var form = new UnitProjectForm(1, 20, false, false, false, "", false, false, false, false);
                bus.Register(form);
                form.Show();
                WaitFor(() => api.Keys().Any(k => k.EndsWith("/info/infoPackages")));

                // reloaded (刷新) with no template selected, the emptied table tree is shown again
                var infoTree = (TreeView)form.Controls.Find("InfoTreeView", true).Single();
                bus.Send(new ReloadDataCommand());
                Assert.False(infoTree.Visible);
                WaitFor(() => infoTree.Visible);

                // a template selected in the template tree, then a table made from it
                var template = CellUtils.GetCell();
                CellUtils.SetCellString(template, new CellPosition { Sheet = 0, Col = 1, Row = 1 }, "检验批");
                var templateData = CellUtils.GetContent(template);
                bus.Publish(new ChangeMbNodeEvent { Node = new UniteMbNodeModel { Id = 30, OfficialMb = true, NodeType = MbNodeType.Jian, Title = "检验批表", TableName = "检验批表", TableNumber = "T-1" } });
                bus.Send(new ShowAddTableCommand { Parts = new List<string> { "一层" }, GetCellDataFunc = () => templateData });
                WaitFor(() => api.BodiesOf("POST", Info + "add").Count == 1);
                var add = JObject.Parse(api.BodiesOf("POST", Info + "add")[0]);
                Assert.Equal("一层", (string)add["Title"]);
                Assert.Equal(30, (long)add["MbId"]);
                Assert.Equal("tmp/t1", (string)add["TableCellFilePath"]);
                Assert.Single(api.BodiesOf("PUT", "files/t1"));
                WaitFor(() => api.Keys().Any(k => k.StartsWith("GET") && k.EndsWith("/mb/getNode")));

                // an example loaded into the open table (载入示例) marks it modified, so leaving it saves it
                WaitFor(() => typeof(UnitProjectForm).GetField("_centerFormOpenNode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form) != null);
                bus.Send(new global::GarroRa.Commands2.Mains.ReplacePrimaryTableCellContentCommand { CellContent = templateData });
                Assert.True(CellUtils.CheckModified(bus.SendAndGetResult(new WelvoZo.Commands.CenterForms.Cells.GetCellByIdCommand { Id = "table" }, m => m.ReturnCell)));

                // renamed through the form's own rename handler (the dialog is answered "二层")
                bus.Send(new ShowCurrentNodePropertyEditCommand());
                WaitFor(() => api.BodiesOf("POST", Info + "updateTitle").Count == 1);
                var rename = JObject.Parse(api.BodiesOf("POST", Info + "updateTitle")[0]);
                Assert.Equal(501, (long)rename["Id"]);
                Assert.Equal("二层", (string)rename["Title"]);

                // deleted through the tree menu (the confirmation is answered OK)
                typeof(UnitProjectForm).GetMethod("InfoMenuDelete_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                WaitFor(() => api.Keys().Contains("GET " + Info + "trash"));
                Assert.DoesNotContain(_messages, m => m.Contains("异常"));
                answer.Stop();
                form.Close();
                center.Close();
            }
        }

        /// <summary>
        /// A left click on the table the tree made current (without opening it) opens it; 查找替换 on it with unsaved
        /// edits: the file keeps the edits and the replacement, also after the reselect.
        /// </summary>
        [Fact]
        public void ReplaceText_OnTheOpenTableWithUnsavedEdits_KeepsEditsAndReplacement()
        {
            using (var server = new StandInServer())
            using (var main = server.SetupProgram(out _))
            {
                var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
                main.Show();
                WaitFor(() => main.Text.Contains("1#楼") && AllControls(main).OfType<TreeView>().Any(t => t.Nodes.Find("mbnode_2", true).Length > 0)
                    && !AllControls(main).OfType<SyroRex.WinForm.Forms.LoadingTaskForm>().Any());
                var info = bus.SendAndGetResult(new NewInfoCommand { TablePackageItem = new TablePackageItemModel { MbNodeId = 2, OfficialMb = true }, Name = "一层" }, m => m.ReturnNewInfo);
                var mbNode = bus.SendAndGetResult(new GetUniteMbNodeCommand { MbNodeId = 2, OfficialMb = true }, m => m.ReturnInfo);
                SyroRex.AppContext.Container.GetObject<IEventPublisher>().Publish(new ChangeMbNodeEvent { Node = mbNode });
                var form = AllControls(main).OfType<UnitProjectForm>().Single();
                var tree = Field<MyTreeView>(form, "InfoTreeView");
                WaitFor(() => tree.GetAllNodes().Any(n => (n.Tag as InfoModel)?.Id == info.Id));
                WaitFor(() => (tree.CurrentNode?.Tag as InfoModel)?.Id == info.Id);
                var bounds = tree.CurrentNode.Bounds;
                typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.CurrentNode, MouseButtons.Left, 1, bounds.X + 2, bounds.Y + 2) });
                // the open is done once the form knows the node its editor shows
                WaitFor(() => Field<TreeNode>(form, "_centerFormOpenNode") != null && bus.SendAndGetResult(new GetCurrentCellCommand(), m => m.ReturnCell) != null);

                // an edit not saved yet, then 查找替换 "A.0.1" -> "B.9.9" on the table (表A.0.1 in the template)
                var open = bus.SendAndGetResult(new GetCurrentCellCommand(), m => m.ReturnCell);
                open.SetCellString(2, 2, 0, "编辑");
                CellUtils.SetModified(open, true);
                using (var answer = new Timer { Interval = 50 })
                {
                    answer.Tick += (s, e) =>
                    {
                        foreach (var replace in Application.OpenForms.OfType<TextReplaceForm>().ToList())
                        {
                            Field<ComboBox>(replace, "KeywordComboBox").Text = "A.0.1";
                            Field<ComboBox>(replace, "ReplaceTextComboBox").Text = "B.9.9";
                            AllControls(replace).OfType<Button>().First(b => b.Text == "替换").PerformClick();
                        }
                        AnswerDialogs(_messages, null);
                    };
                    answer.Start();
                    typeof(UnitProjectForm).GetMethod("ReplaceTextMenuItem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { null, EventArgs.Empty });
                }
                WaitFor(() => bus.SendAndGetResult(new GetCurrentCellCommand(), m => m.ReturnCell)?.GetCellString(1, 2, 0) == "表B.9.9");

                var saved = CellUtils.GetCellFromPool(bus.SendAndGetResult(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = global::GarroRa.Models.InfoCellFileType.Table }, m => m.ReturnCellData));
                Assert.Equal("表B.9.9", saved.GetCellString(1, 2, 0));
                Assert.Equal("编辑", saved.GetCellString(2, 2, 0));
                CellUtils.ReleaseCellToPool(saved);
                main.Hide();
            }
        }

        /// <summary>
        /// 汇总 on the 分项 template node makes its summary table from the template cell, one row a 检验批 table, with
        /// the program joined by its start against the stand-in server.
        /// </summary>
        [Fact]
        public void BuildCollection_OnTheXiangTemplate_ListsItsJianTables()
        {
            using (var server = new StandInServer())
            using (var mainForm = server.SetupProgram(out _))
            {
                mainForm.Show();
                var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
                var events = SyroRex.AppContext.Container.GetObject<IEventPublisher>();
                var until = DateTime.Now.AddSeconds(30);
                while (!mainForm.Text.Contains("1#楼") && DateTime.Now < until)
                {
                    Application.DoEvents();
                }
                UniteMbNodeModel Node(long id) => bus.SendAndGetResult(new global::GarroRa.Commands2.Mbs.GetUniteMbNodeCommand { MbNodeId = id, OfficialMb = true }, m => m.ReturnInfo);
                InfoModel Info(long mbNodeId) => bus.SendAndGetResult(new global::GarroRa.Commands2.InfoDatas.GetOrLoadInfosCommand { UnitProjectId = 1 }, m => m.ReturnInfos).Find(m => m?.MbNodeId == mbNodeId);
                void Until(Func<bool> done)
                {
                    var end = DateTime.Now.AddSeconds(30);
                    while (!done() && DateTime.Now < end)
                    {
                        Application.DoEvents();
                    }
                }

                var answer = new Timer { Interval = 50 };
                answer.Tick += (s, e) => AnswerDialogs(_messages, null);
                answer.Start();
                // a 检验批 table "一层" from template 7, then 汇总 on its 分项 template 6
                var template = bus.SendAndGetResult(new global::GarroRa.Commands2.Mbs.GetMbNodeCellDataCommand { MbNodeId = 7, OfficialMb = true }, m => m.ReturnCellData);
                events.Publish(new ChangeMbNodeEvent { Node = Node(7) });
                bus.Send(new ShowAddTableCommand { Parts = new List<string> { "一层" }, GetCellDataFunc = () => template });
                // the table's upload has ended when the form holds no adding task
                var form = AllControls(mainForm).OfType<UnitProjectForm>().Single();
                var adding = (System.Collections.IDictionary)typeof(UnitProjectForm).GetField("_addingTasks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                Until(() => Info(7) != null && adding.Count == 0);
                events.Publish(new ChangeMbNodeEvent { Node = Node(6) });
                bus.Send(new ShowBuildCollectionCommand());
                Until(() => Info(6) != null);

                answer.Stop();
                var summary = Info(6);
                var cell = CellUtils.GetCell(bus.SendAndGetResult(new global::GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand { InfoId = summary.Id, CellFileType = global::GarroRa.Models.InfoCellFileType.Table }, m => m.ReturnCellData));
                mainForm.Hide();
                Assert.Empty(_messages);
                Assert.Equal("钢筋汇总表", summary.Title);
                // 序号[] and 部位/区段[] of the first row, 检验批数量[] above the rows
                Assert.Equal(new[] { "1", "一层", "1" }, new[] { At(cell, 1, 5), At(cell, 4, 5), At(cell, 4, 3) });
            }
        }

        /// <summary>
        /// 新建隐蔽工程验收表 on two selected tables: each acceptance form shows its own table's check result.
        /// </summary>
        [Fact]
        public void HiddenEngineeringCreate_OnTwoTables_FillsEachFromItsOwnTable()
        {
            using (var server = new StandInServer())
            using (var main = server.SetupProgram(out _))
            {
                var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
                main.Show();
                WaitFor(() => main.Text.Contains("1#楼") && AllControls(main).OfType<TreeView>().Any(t => t.Nodes.Find("mbnode_2", true).Length > 0)
                    && !AllControls(main).OfType<SyroRex.WinForm.Forms.LoadingTaskForm>().Any());
                // one acceptance-form template (901) with the three data columns
                ((SyroRex.Bus.Impls.InProcessBus)bus).Register(new HiddenEngineeringTemplates());
                var template = CellUtils.GetCell();
                CellUtils.DefineAreaVar(template, "数据列一[]", new CellArea { Sheet = 0, StartCol = 1, StartRow = 5, EndCol = 1, EndRow = 14 });
                CellUtils.DefineAreaVar(template, "数据列二[]", new CellArea { Sheet = 0, StartCol = 2, StartRow = 5, EndCol = 2, EndRow = 14 });
                CellUtils.DefineAreaVar(template, "数据列三[]", new CellArea { Sheet = 0, StartCol = 3, StartRow = 5, EndCol = 12, EndRow = 14 });
                bus.Send(new global::GarroRa.Commands.MbCells.SaveCellCommand { CellInfoId = 901, CellData = CellUtils.GetContent(template) });
                // two tables whose check result (C3) differs
                var infos = new[] { "符合一", "符合二" }.Select(result =>
                {
                    var info = bus.SendAndGetResult(new NewInfoCommand { TablePackageItem = new TablePackageItemModel { MbNodeId = 2, OfficialMb = true }, Name = result }, m => m.ReturnNewInfo);
                    var table = CellUtils.GetCell(bus.SendAndGetResult(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = global::GarroRa.Models.InfoCellFileType.Table }, m => m.ReturnCellData));
                    CellUtils.SetCellString(table, new CellPosition { Sheet = 0, Col = 3, Row = 3 }, result);
                    var config = new BraroRia.HiddenEngineering.HiddenEngineeringExtractionConfig { TemplateId = "901" };
                    config.PrimaryProjects.Add(new BraroRia.HiddenEngineering.HiddenPrimaryProjectConfig { ProjectName = "钢筋品种", CheckResultPosition = new BraroRia.HiddenEngineering.HiddenCellPosition { Cell = "C3" } });
                    BraroRia.HiddenEngineering.HiddenEngineeringConfigUtils.Save(table, config);
                    bus.Send(new global::GarroRa.Commands.InfoChangedCells.SaveFileDataCommand { InfoId = info.Id, FileData = CellUtils.GetContent(table), CellFileType = global::GarroRa.Models.InfoCellFileType.Table });
                    return info;
                }).ToList();
                SyroRex.AppContext.Container.GetObject<IEventPublisher>().Publish(new ChangeMbNodeEvent { Node = bus.SendAndGetResult(new GetUniteMbNodeCommand { MbNodeId = 2, OfficialMb = true }, m => m.ReturnInfo) });
                var form = AllControls(main).OfType<UnitProjectForm>().Single();
                var tree = Field<MyTreeView>(form, "InfoTreeView");
                WaitFor(() => infos.All(info => tree.GetAllNodes().Any(n => (n.Tag as InfoModel)?.Id == info.Id)));
                var selected = Field<List<TreeNode>>(tree, "_selectedNodes");
                selected.Clear();
                selected.AddRange(infos.Select(info => tree.GetAllNodes().First(n => (n.Tag as InfoModel)?.Id == info.Id)));

                // the template is taken in the selection dialog once its preview has loaded
                using (var answer = new Timer { Interval = 50 })
                {
                    answer.Tick += (s, e) =>
                    {
                        foreach (var select in Application.OpenForms.OfType<WelvoZo.Forms.Common.SelectTableForm>().Where(f => Field<string>(f, "_loadedTableId") == "901").ToList())
                        {
                            Field<Button>(select, "SubmitButton").PerformClick();
                        }
                        AnswerDialogs(_messages, null);
                    };
                    answer.Start();
                    typeof(UnitProjectForm).GetMethod("HiddenEngineeringCreateMenuItem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { null, EventArgs.Empty });
                }

                var shown = infos.Select(info =>
                {
                    var cell = CellUtils.GetCell(bus.SendAndGetResult(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = global::GarroRa.Models.InfoCellFileType.HiddenEngineering }, m => m.ReturnCellData));
                    return Enumerable.Range(5, 10).SelectMany(row => Enumerable.Range(1, 12).Select(col => At(cell, col, row))).Where(m => m.StartsWith("符合")).ToList();
                }).ToList();
                main.Hide();
                Assert.Equal(new[] { "符合一" }, shown[0]);
                Assert.Equal(new[] { "符合二" }, shown[1]);
            }
        }

        /// <summary>The listener for the program's own pages takes connections on loopback, none on the machine's other addresses.</summary>
        [Fact]
        public void WebSocketServer_TakesLoopbackConnectionsOnly()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var other = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
                .First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a));
            using (var server = new WebSocketServer())
            {
                Assert.True(server.Setup(port) && server.Start());
                using (var local = new System.Net.Sockets.TcpClient())
                {
                    local.Connect(System.Net.IPAddress.Loopback, port);
                }
                using (var remote = new System.Net.Sockets.TcpClient())
                {
                    Assert.Throws<System.Net.Sockets.SocketException>(() => remote.Connect(other, port));
                }
            }
        }

        private static string At(AxCELL50LibU.AxCell cell, int col, int row) => CellUtils.GetCellString(cell, new CellPosition { Sheet = 0, Col = col, Row = row });

        /// <summary>Pumps the UI thread until done() holds (15 s at most; the failure names the requests and messages seen).</summary>
        private void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds >= 15000)
                    Assert.True(false, "timed out; requests: " + string.Join(", ", _api?.Keys() ?? new List<string>()) + "; messages: " + string.Join(" | ", _messages));
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Answers the modal dialogs the flow opens: the rename dialog with the new name, confirmations with OK.</summary>
        private static void AnswerDialogs(List<string> messages, string newName)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open is EditTextDialog edit)
                {
                    edit.Content = newName;
                    edit.DialogResult = DialogResult.OK;
                }
                else if (open is MessageBoxDialog box)
                {
                    messages.Add(AllText(box));
                    var ok = AllControls(box).OfType<Button>().FirstOrDefault(b => b.Text == "确定");
                    ok?.PerformClick();
                }
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var child in AllControls(c))
                {
                    yield return child;
                }
            }
        }

        private static string AllText(Control parent)
        {
            return string.Join(" ", AllControls(parent).Select(c => c.Text));
        }

        /// <summary>The acceptance-form templates (system_yinbi) of the template server: one table, 901, under a folder.</summary>
        private class HiddenEngineeringTemplates : ICommandHandler<global::GarroRa.Commands.Apis.Mb.GetNodeListCommand>
        {
            public void Handle(global::GarroRa.Commands.Apis.Mb.GetNodeListCommand command)
            {
                command.ReturnNode = new List<NodeModel> { new NodeModel { Id = 901, ParentNodeId = 900, Title = "隐蔽工程验收记录", CellInfoId = 901 } };
            }
        }

        /// <summary>Commands of the main window and the template tab, which this test does not create.</summary>
        private class MainWindowCommands : ICommandHandler<global::GarroRa.Commands.Mbs.StartAddingMbCommand>, ICommandHandler<ShowNotifyCommand>
        {
            public void Handle(global::GarroRa.Commands.Mbs.StartAddingMbCommand command)
            {
            }

            public void Handle(ShowNotifyCommand command)
            {
            }
        }
    }
}
