using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GarroRa.Forms;
using GarroRa.Forms.Common;
using GarroRa.Forms.Default;
using GarroRa.Forms.MbManager;
using GarroRa.Handlers;
using GarroRa.Handlers.Apis;
using GarroRa.Handlers2;
using GarroRa.Utils;
using Newtonsoft.Json.Linq;
using NortaNia;
using NortaNia.Forms;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.UserControls;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// The template and package manager forms on the bus as the start joins them, against a test project API.
    /// Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class ManagerFormTests : IDisposable
    {
        private const string Api = "api/project/1/";
        private readonly TestApiServer _server = new TestApiServer();
        private readonly InProcessBus _bus = GarroRaStart.NewBus();
        private readonly Form _uiThreadControl = new Form();

        public ManagerFormTests()
        {
            IntPtr handle = _uiThreadControl.Handle;
            CellUtils.SetUIControl(_uiThreadControl);
            _bus.Register(new ApiHandlers(_server.ApiUrl, "tk", 1));
            _bus.Register(new TablePackageApiHandlers(_server.ApiUrl, "tk", 1));
            _bus.Register(new SelfMbHandlers());
            _bus.Register(new BaoYanDanHandlers());
            _bus.Register(new TablePackageDataHandlers());
        }

        public void Dispose()
        {
            _uiThreadControl.Dispose();
            _server.Dispose();
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Show(Form form)
        {
            form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs act while a timer answers the first dialog of type T; a message box shown meanwhile is closed and
        /// fails the test with its text.
        /// </summary>
        private static void Answering<T>(Action<T> answer, Action act) where T : Form
        {
            var messages = new List<string>();
            var answered = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!answered && open is T dialog && open.Visible)
                        {
                            answered = true;
                            answer(dialog);
                        }
                        else if (open is MessageDialog message)
                        {
                            messages.Add(Field<Label>(message, "TextLabel").Text);
                            message.Close();
                        }
                    }
                };
                timer.Start();
                act();
            }
            Assert.Empty(messages);
            Assert.True(answered);
        }

        [Fact]
        public void UserTableMbManager_NewTable_UploadsABlankCellAndAddsTheSelfTemplate()
        {
            _server.Reply(Api + "selfmb/GetNodes", "[]");
            _server.Reply(Api + "common/getTempFileUploadInfo", $"{{\"PutUrl\":\"{_server.Root}files/up1\",\"FilePath\":\"tmp/up1\"}}");
            _server.Reply("files/up1", "");
            _server.Reply(Api + "selfmb/AddNode", "{\"Id\":41,\"CellFileId\":null}");

            using (var form = new UserTableMbManager(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(), true))
            {
                Show(form);
                Answering<NodeEditForm>(dialog =>
                {
                    Field<TextBox>(dialog, "TitleTextBox").Text = "自建表一";
                    Field<TextBox>(dialog, "TableNumberTextBox").Text = "B-1";
                    Field<Button>(dialog, "SubmitButton").PerformClick();
                }, () => Field<ToolStripButton>(form, "CreateTableButton").PerformClick());

                // the template's page setup: top 25 mm, left 20 mm (in 0.1 mm; side 1 top, 0 left)
                var template = CellUtils.GetCell(Encoding.UTF8.GetBytes(_server.BodiesOf("PUT", "files/up1").Single()));
                Assert.Equal(new[] { 250, 200 }, new[] { template.PrintGetMargin(1), template.PrintGetMargin(0) });
                CellUtils.Release(template);
                var body = JObject.Parse(_server.BodiesOf("POST", Api + "selfmb/AddNode").Single());
                Assert.Equal("自建表一", (string)body["Title"]);
                Assert.Equal("B-1", (string)body["TableNumber"]);
                Assert.Equal(1, (int)body["NodeType"]);
                Assert.Equal(JTokenType.Null, body["ParentNodeId"].Type);
                Assert.Equal(1, (int)body["SortNo"]);
                Assert.Equal("tmp/up1", (string)body["CellFilePath"]);
                var node = Field<TreeView>(form, "MBTreeView").Nodes[0].Nodes.Find("41", false).Single();
                Assert.Equal("自建表一", node.Text);
            }
        }

        /// <summary>Hands out the given self-template nodes and records every status text of the loading dialog meanwhile.</summary>
        private class RecordingNodeLoad : ICommandHandler<global::GarroRa.Commands2.SelfMbs.GetOrLoadNodesCommand>
        {
            public Control Ui;
            public List<global::GarroRa.Models.SelfMbNodeModel> Nodes;
            public readonly List<string> StatusTexts = new List<string>();

            public void Handle(global::GarroRa.Commands2.SelfMbs.GetOrLoadNodesCommand command)
            {
                Ui.Invoke(new Action(() => Field<Label>(Application.OpenForms.OfType<global::SyroRex.WinForm.Forms.ProgressTaskForm>().Single(), "StatusLabel")
                    .TextChanged += (s, e) => StatusTexts.Add(((Label)s).Text)));
                command.ReturnNodes = Nodes;
            }
        }

        [Fact]
        public void UserTableMbManager_Shown_CountsTheLoadedNodesUpToTheTotal()
        {
            var load = new RecordingNodeLoad
            {
                Ui = _uiThreadControl,
                Nodes = new List<global::GarroRa.Models.SelfMbNodeModel>
                {
                    new global::GarroRa.Models.SelfMbNodeModel { Id = 1, Title = "目录一", SortNo = 1 },
                    new global::GarroRa.Models.SelfMbNodeModel { Id = 2, Title = "目录二", SortNo = 2 },
                }
            };
            _bus.Register(load);

            using (var form = new UserTableMbManager(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(), true))
            {
                Show(form);

                Assert.Equal(new[] { "1/2", "2/2", "" }, load.StatusTexts);
            }
        }

        [Fact]
        public void UserTableMbManager_BatchImportWithAnUnreadableXlsx_MakesATableOnlyForTheReadableFile()
        {
            _server.Reply(Api + "selfmb/GetNodes", "[]");
            _server.Reply(Api + "common/getTempFileUploadInfo", $"{{\"PutUrl\":\"{_server.Root}files/up1\",\"FilePath\":\"tmp/up1\"}}");
            _server.Reply("files/up1", "");
            _server.Reply(Api + "selfmb/AddNode", "{\"Id\":41,\"CellFileId\":null}");
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            book.CreateSheet("表一").CreateRow(0).CreateCell(0).SetCellValue("甲");
            using (var file = System.IO.File.Create(System.IO.Path.Combine(folder, "表一.xls")))
            {
                book.Write(file);
            }
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "表二.xlsx"), "not a workbook");

            try
            {
                using (var form = new UserTableMbManager(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(), true))
                {
                    Show(form);
                    using (var timer = new Timer { Interval = 50 })
                    {
                        // Mono's folder dialog is a form of its own that knows its FolderBrowserDialog as owner
                        timer.Tick += (s, e) =>
                        {
                            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(m => m.GetType().Name == "DialogForm" && m.Visible);
                            if (dialog != null)
                            {
                                timer.Stop();
                                var owner = (FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                                owner.SelectedPath = folder;
                                dialog.DialogResult = DialogResult.OK;
                            }
                        };
                        timer.Start();
                        Field<ToolStripMenuItem>(form, "BatchImportMenuItem").PerformClick();
                    }

                    var bodies = _server.BodiesOf("POST", Api + "selfmb/AddNode").Select(JObject.Parse).ToList();
                    Assert.Equal(new[] { "表一" }, bodies.Select(m => (string)m["Title"]));
                }
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BaoYanDanMbManager_NewFolders_AddsOneNodePerNonEmptyLine()
        {
            _server.Reply(Api + "BaoYanDan/GetBaoYanDanList", "[]");
            _server.Reply(Api + "BaoYanDan/AddBaoYanDan", "{\"Id\":7,\"CellFileId\":null}");

            using (var form = new BaoYanDanMbManager(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(), true))
            {
                Show(form);
                Answering<EditMultipleTextForm>(dialog =>
                {
                    Field<TextBox>(dialog, "ContentTextBox").Lines = new[] { "目录一", "", "目录二" };
                    Field<Button>(dialog, "SubmitButton").PerformClick();
                }, () => Field<ToolStripButton>(form, "CreateFolderButton").PerformClick());

                var bodies = _server.BodiesOf("POST", Api + "BaoYanDan/AddBaoYanDan").Select(JObject.Parse).ToList();
                Assert.Equal(new[] { "目录一", "目录二" }, bodies.Select(m => (string)m["Title"]));
                Assert.Equal(new[] { 1, 2 }, bodies.Select(m => (int)m["SortNo"]));
                Assert.All(bodies, m => Assert.Equal(0, (int)m["Type"]));
                var root = Field<TreeView>(form, "MBTreeView").Nodes[0];
                Assert.Equal(new[] { "目录一", "目录二" }, root.Nodes.Cast<TreeNode>().Select(m => m.Text));
            }
        }

        /// <summary>Shows form as a dialog, as the main window does, and tells whether its cell editor takes input then.</summary>
        private static bool CellEditorEnabledInDialog(Form form)
        {
            var enabled = false;
            using (form)
            {
                form.Shown += (s, e) => form.BeginInvoke(new Action(() =>
                {
                    enabled = Field<EditFormV3>(form, "_cellForm").Enabled;
                    form.Close();
                }));
                form.ShowDialog();
            }
            return enabled;
        }

        [Fact]
        public void MbManagers_ShownAsDialogs_TheirCellEditorsTakeInput()
        {
            _server.Reply(Api + "selfmb/GetNodes", "[]");
            _server.Reply(Api + "BaoYanDan/GetBaoYanDanList", "[]");

            Assert.True(CellEditorEnabledInDialog(new UserTableMbManager(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(), true)));
            Assert.True(CellEditorEnabledInDialog(new BaoYanDanMbManager(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(), true)));
        }

        /// <summary>Set 1 holds root package 10 (the set itself), 11 and 13 below it, and 12 below 11.</summary>
        private void ReplyOnePackageSet()
        {
            _server.Reply(Api + "tablePackage/GetSets",
                $"[{{\"Id\":1,\"Name\":\"工序集一\",\"SortNo\":1,\"DataVersion\":1,\"PackageDataFileUrl\":\"{_server.Root}files/set1.json\"}}]");
            _server.Reply("files/set1.json", "{\"DataVersion\":1,\"Packages\":[" +
                "{\"Id\":10,\"ParentId\":null,\"SetId\":1,\"Name\":\"根\",\"SortNo\":1}," +
                "{\"Id\":13,\"ParentId\":10,\"SetId\":1,\"Name\":\"基础\",\"SortNo\":2}," +
                "{\"Id\":11,\"ParentId\":10,\"SetId\":1,\"Name\":\"主体\",\"SortNo\":1}," +
                "{\"Id\":12,\"ParentId\":11,\"SetId\":1,\"Name\":\"钢筋\",\"SortNo\":1}]}");
        }

        [Fact]
        public void PackageManageForm_Shown_ListsEachSetWithItsPackageTree()
        {
            ReplyOnePackageSet();

            using (var form = new PackageManageForm(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(),
                new List<global::GarroRa.Models.MbModel>(), new List<global::GarroRa.Models.MbNodeModel>(),
                new List<global::GarroRa.Models.SelfMbNodeModel>(), false))
            {
                Show(form);

                var setNode = Field<TreeView>(form, "PackageTreeView").Nodes.Cast<TreeNode>().Single();
                Assert.Equal("工序集一", setNode.Text);
                Assert.Equal(new[] { "主体", "基础" }, setNode.Nodes.Cast<TreeNode>().Select(m => m.Text));
                Assert.Equal("钢筋", setNode.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        private PackageManageForm NewPackageManageForm()
        {
            return new PackageManageForm(_bus, _bus, new NLogLogFactory(), new IEWebViewFactory(),
                new List<global::GarroRa.Models.MbModel>(), new List<global::GarroRa.Models.MbNodeModel>(),
                new List<global::GarroRa.Models.SelfMbNodeModel>(), false);
        }

        [Fact]
        public void PackageManageForm_DeleteSubPackage_TakesItsNodeOffTheTree()
        {
            ReplyOnePackageSet();
            _server.Reply(Api + "tablePackage/delete", "{}");

            using (var form = NewPackageManageForm())
            {
                Show(form);
                var tree = Field<MyTreeView>(form, "PackageTreeView");
                var main = tree.Nodes[0].Nodes[0];
                tree.SetCurrentNode(main.Nodes[0], false);
                Answering<MessageBoxDialog>(box => box.DialogResult = DialogResult.OK,
                    () => Field<ToolStripMenuItem>(form, "DeletePackageMenu").PerformClick());

                Assert.Equal(12, (long)JObject.Parse(_server.BodiesOf("POST", Api + "tablePackage/delete").Single())["Id"]);
                Assert.Empty(main.Nodes);
            }
        }

        [Fact]
        public void PackageManageForm_TwoProcessesMovedRight_GoInOrderUnderTheProcessAbove()
        {
            // 主体 (with 钢筋 below it), 基础 and 装饰 below the set's root package
            _server.Reply(Api + "tablePackage/GetSets",
                $"[{{\"Id\":1,\"Name\":\"工序集一\",\"SortNo\":1,\"DataVersion\":1,\"PackageDataFileUrl\":\"{_server.Root}files/set1.json\"}}]");
            _server.Reply("files/set1.json", "{\"DataVersion\":1,\"Packages\":[" +
                "{\"Id\":10,\"ParentId\":null,\"SetId\":1,\"Name\":\"根\",\"SortNo\":1}," +
                "{\"Id\":11,\"ParentId\":10,\"SetId\":1,\"Name\":\"主体\",\"SortNo\":1}," +
                "{\"Id\":12,\"ParentId\":11,\"SetId\":1,\"Name\":\"钢筋\",\"SortNo\":1}," +
                "{\"Id\":13,\"ParentId\":10,\"SetId\":1,\"Name\":\"基础\",\"SortNo\":2}," +
                "{\"Id\":14,\"ParentId\":10,\"SetId\":1,\"Name\":\"装饰\",\"SortNo\":3}]}");
            _server.Reply(Api + "tablePackage/UpdateParent", "{}");

            using (var form = NewPackageManageForm())
            {
                Show(form);
                var tree = Field<MyTreeView>(form, "PackageTreeView");
                var set = tree.Nodes[0];
                // 基础 picked first, then 装饰 with Ctrl (it becomes current)
                tree.SetCurrentNode(set.Nodes[2], false);
                Field<List<TreeNode>>(tree, "_selectedNodes").Insert(0, set.Nodes[1]);

                Field<ToolStripMenuItem>(form, "RightPackageMenuItem").PerformClick();

                var bodies = _server.BodiesOf("POST", Api + "tablePackage/UpdateParent").Select(JObject.Parse).ToList();
                Assert.Equal(new long[] { 13, 14 }, bodies.Select(m => (long)m["Id"]));
                Assert.All(bodies, m => Assert.Equal(11, (long)m["ToParentId"]));
                Assert.Equal(new[] { 2, 3 }, bodies.Select(m => (int)m["SortNo"]));
                Assert.Equal(new[] { "主体" }, set.Nodes.Cast<TreeNode>().Select(m => m.Text));
                Assert.Equal(new[] { "钢筋", "基础", "装饰" }, set.Nodes[0].Nodes.Cast<TreeNode>().Select(m => m.Text));
            }
        }

        [Fact]
        public void PackageManageForm_CreateSet_ClosesTheNameDialogOnceTheSetIsMade()
        {
            ReplyOnePackageSet();
            _server.Reply(Api + "tablePackage/CreateSet", "{\"Id\":2,\"Name\":\"工序集二\",\"SortNo\":2,\"DataVersion\":1}");

            using (var form = NewPackageManageForm())
            {
                Show(form);
                var result = DialogResult.None;
                Answering<EditTextDialog>(dialog =>
                {
                    dialog.Content = "工序集二";
                    Field<Button>(dialog, "SubmitButton").PerformClick();
                    result = dialog.DialogResult;
                    if (result != DialogResult.OK)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                }, () => Field<ToolStripButton>(form, "CreateSetButton").PerformClick());

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { "工序集一", "工序集二" }, Field<MyTreeView>(form, "PackageTreeView").Nodes.Cast<TreeNode>().Select(m => m.Text));
            }
        }

        /// <summary>
        /// A process added under a new set (as 添加工序 adds it: under the set's id) is listed under that set, with the
        /// program and the stand-in server joined by the start.
        /// </summary>
        [Fact]
        public void PackageManageForm_ProcessAddedUnderANewSet_IsListedUnderThatSet()
        {
            using (var server = new StandInServer())
            using (server.SetupProgram(out _))
            {
                var bus = (InProcessBus)SyroRex.AppContext.Container.GetObject<ICommandSender>();
                var set = bus.SendAndGetResult(new global::GarroRa.Commands2.TablePackageDatas.CreateSetCommand { Name = "主体结构", SortNo = 1 }, m => m.ReturnSet);
                bus.Send(new global::GarroRa.Commands2.TablePackageDatas.CreatePackageCommand { Name = "混凝土工程", SortNo = 1, ToPackageId = set.Id, SetId = set.Id });

                using (var form = new PackageManageForm(bus, bus, new NLogLogFactory(), new IEWebViewFactory(),
                    new List<global::GarroRa.Models.MbModel>(), new List<global::GarroRa.Models.MbNodeModel>(),
                    new List<global::GarroRa.Models.SelfMbNodeModel>(), false))
                {
                    Show(form);

                    var sets = Field<TreeView>(form, "PackageTreeView").Nodes.Cast<TreeNode>().ToList();
                    Assert.Equal(new[] { "默认工序", "主体结构" }, sets.Select(m => m.Text));
                    Assert.Equal(new[] { "地基与基础" }, sets[0].Nodes.Cast<TreeNode>().Select(m => m.Text));
                    Assert.Equal(new[] { "混凝土工程" }, sets[1].Nodes.Cast<TreeNode>().Select(m => m.Text));
                }
            }
        }

        [Fact]
        public void PlannedManagerForm_SaveWithSubNodes_SendsOneDateForThePackageAndItsSubPackages()
        {
            ReplyOnePackageSet();
            _server.Reply(Api + "selfmb/GetNodes", "[]");
            _server.Reply(Api + "tablePackage/setBatchPlannedCompletionDate", "{}");

            using (var form = new PlannedManagerForm(_bus, _bus, new NLogLogFactory()))
            {
                Show(form);
                var list = Field<TreeListView>(form, "PackageListView");
                var package = list.Items[0].Items[0];
                Assert.Equal("主体", package.Text);
                package.Selected = true;
                Field<DateTimePicker>(form, "PlannedDateTimePicker").Value = new DateTime(2024, 5, 6);
                Field<CheckBox>(form, "IncludeSubCheckBox").Checked = true;

                Field<Button>(form, "SaveButton").PerformClick();

                var body = JObject.Parse(_server.BodiesOf("POST", Api + "tablePackage/setBatchPlannedCompletionDate").Single());
                Assert.Equal(new long[] { 11, 12 }, body["Ids"].Select(m => (long)m));
                Assert.Equal(new DateTime(2024, 5, 6), ((DateTime)body["PlannedCompletionDate"]).Date);
                Assert.Equal("2024年05月06日", package.SubItems[1].Text);
                Assert.Equal("2024年05月06日", package.Items[0].SubItems[1].Text);
                Assert.Equal(string.Empty, list.Items[0].Items[1].SubItems[1].Text);
            }
        }
    }
}
