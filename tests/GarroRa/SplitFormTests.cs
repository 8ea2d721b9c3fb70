using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarroRa.Commands2.Identities;
using GarroRa.FormWbs1.Common;
using GarroRa.Handlers;
using GarroRa.Handlers2;
using Newtonsoft.Json.Linq;
using SyroRex.Bus.Impls;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// The other version's split-rule dialog that the main version's software settings open, on the bus as the
    /// start joins it. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class SplitFormTests : IDisposable
    {
        private const string Get = "api/project/1/Sjbconfig/GetSjbconfig";
        private const string Update = "api/project/1/Sjbconfig/UpdateSjbconfig";
        private readonly TestApiServer _server = new TestApiServer();
        private readonly InProcessBus _bus = GarroRaStart.NewBus();

        public SplitFormTests()
        {
            _bus.Register(new ApiHandlers(_server.ApiUrl, "tk", 1));
            _bus.Register(new IdentityHandlers());
            _bus.Send(new UpdatePermissionCommand { IsManager = true });
        }

        public void Dispose()
        {
            _server.Dispose();
        }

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
        public void AddAndRemove_SaveTheTitleUnderTheSelectedModeOnTheServer()
        {
            _server.Reply(Update, "null");
            _server.Reply(Get, "{\"SjbName\":\"分割\",\"SjbDataType\":\"[{\\\"mode\\\":\\\"row\\\",\\\"Text\\\":\\\"按行\\\"},{\\\"mode\\\":\\\"page\\\",\\\"Text\\\":\\\"按页分割\\\"}]\",\"SjbValue\":\"[]\"}");
            using (var form = new SplitForm("施检表12"))
            {
                form.Show();
                var modes = AllControls(form).OfType<ListBox>().Single();
                var buttons = AllControls(form).OfType<Button>().ToList();
                // Types are listed shortest text first; the second is the page split.
                modes.SelectedIndex = 1;
                buttons.Single(m => m.Text == "添加分割类型").PerformClick();
                var added = JArray.Parse((string)JObject.Parse(_server.BodiesOf("POST", Update).Single())["SjbValue"]);
                Assert.Equal("page", (string)added.Single()["mode"]);
                Assert.Equal(new[] { "施检表12" }, added.Single()["titles"].Select(m => (string)m));
                Assert.Equal("[{\"mode\":\"row\",\"Text\":\"按行\"},{\"mode\":\"page\",\"Text\":\"按页分割\"}]", (string)JObject.Parse(_server.BodiesOf("POST", Update).Single())["SjbDataType"]);

                // Removing the rule's only title drops the whole rule.
                buttons.Single(m => m.Text == "移除分割类型").PerformClick();
                Assert.Equal("[]", ((string)JObject.Parse(_server.BodiesOf("POST", Update).Last())["SjbValue"]).Replace("\r", "").Replace("\n", "").Replace(" ", ""));
            }
        }

        /// <summary>配置 with a JSON error on one tab: the editor opens again with every tab's edits, and the corrected save is sent.</summary>
        [Fact]
        public void RuleEditor_AfterAJsonError_KeepsTheEditsForTheNextSave()
        {
            _server.Reply(Update, "null");
            _server.Reply(Get, "{\"SjbName\":\"分割\",\"SjbDataType\":\"[]\",\"SjbValue\":\"[{\\\"mode\\\":\\\"row\\\",\\\"titles\\\":[\\\"A\\\"]},{\\\"mode\\\":\\\"page\\\",\\\"titles\\\":[\\\"B\\\"]}]\"}");
            using (var form = new SplitForm("施检表12"))
            {
                form.Show();
                // The editor and its message boxes are modal: the timer edits the tabs (row, then page) and saves,
                // first with a broken row tab, then, once the editor shows again, with the row tab corrected.
                var round = 0;
                var saved = false;
                var driver = new Timer { Interval = 50 };
                driver.Tick += (s, e) =>
                {
                    var boxes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList();
                    if (boxes.Count > 0)
                    {
                        boxes.ForEach(f => f.DialogResult = DialogResult.OK);
                        saved = false;
                        return;
                    }
                    var editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "施检表拆分规则配置" && f.Visible);
                    if (editor == null || saved)
                    {
                        return;
                    }
                    var texts = AllControls(editor).OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(m => (TextBox)m.Controls[0]).ToList();
                    if (round == 0)
                    {
                        texts[0].Text = "[{\"mode\":\"row\",\"titles\":[\"A\",";
                        texts[1].Text = "[{\"mode\":\"page\",\"titles\":[\"B\",\"C\"]}]";
                    }
                    else
                    {
                        texts[0].Text = "[{\"mode\":\"row\",\"titles\":[\"A\",\"D\"]}]";
                    }
                    round++;
                    saved = true;
                    AllControls(editor).OfType<Button>().Single(m => m.Text == "保存").PerformClick();
                };
                driver.Start();
                AllControls(form).OfType<Button>().Single(m => m.Text == "配置").PerformClick();
                driver.Stop();

                Assert.Equal(2, round);
                var rules = JArray.Parse((string)JObject.Parse(_server.BodiesOf("POST", Update).Single())["SjbValue"]);
                Assert.Equal(new[] { "A", "D" }, rules.Single(m => (string)m["mode"] == "row")["titles"].Select(m => (string)m));
                Assert.Equal(new[] { "B", "C" }, rules.Single(m => (string)m["mode"] == "page")["titles"].Select(m => (string)m));
            }
        }
    }
}
