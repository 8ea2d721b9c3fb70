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
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Mbs;
using GarroRa.Forms;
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
                WaitFor(() => api.Requests.Any(m => m.Key.EndsWith("/info/infoPackages")));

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
                WaitFor(() => api.Requests.Any(m => m.Key.StartsWith("GET") && m.Key.EndsWith("/mb/getNode")));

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
                WaitFor(() => api.Requests.Any(m => m.Key == "GET " + Info + "trash"));
                Assert.DoesNotContain(_messages, m => m.Contains("异常"));
                answer.Stop();
                form.Close();
                center.Close();
            }
        }

        /// <summary>Pumps the UI thread until done() holds (15 s at most; the failure names the requests and messages seen).</summary>
        private void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out; requests: " + string.Join(", ", _api.Requests.Select(m => m.Key)) + "; messages: " + string.Join(" | ", _messages));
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
