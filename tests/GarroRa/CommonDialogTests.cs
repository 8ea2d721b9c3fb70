using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AxCELL50LibU;
using BraroRia.Formulas;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Forms.Common;
using GarroRa.Handlers;
using GarroRa.Models;
using GarroRa.Utils;
using Newtonsoft.Json.Linq;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Forms.Common;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// The common dialogs of Forms/Common on the bus as the start joins them. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class CommonDialogTests : IDisposable
    {
        private const string Api = "api/project/1/";
        private readonly TestApiServer _server = new TestApiServer();
        private readonly InProcessBus _bus = GarroRaStart.NewBus();
        private readonly Form _uiThreadControl = new Form();

        public CommonDialogTests()
        {
            IntPtr handle = _uiThreadControl.Handle;
            CellUtils.SetUIControl(_uiThreadControl);
            _bus.Register(new ApiHandlers(_server.ApiUrl, "tk", 1));
        }

        public void Dispose()
        {
            _uiThreadControl.Dispose();
            _server.Dispose();
        }

        private class BuyWindowRecorder : ICommandHandler<ShowBuyWindowCommand>
        {
            public int Requests;

            public void Handle(ShowBuyWindowCommand command)
            {
                Requests++;
            }
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs act; a message box shown meanwhile is closed and fails the test with its text.</summary>
        private static void NoMessage(Action act)
        {
            var messages = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Application.OpenForms.OfType<MessageBoxDialog>().ToList().ForEach(m =>
                {
                    messages.Add(Field<Label>(m, "MessageLabel").Text);
                    m.Close();
                });
                timer.Start();
                act();
            }
            Assert.Empty(messages);
        }

        [Fact]
        public void ExportSummaryDialog_Build_WritesOneLedgerRowPerCheckedTableAndAddsPages()
        {
            var blankCell = Encoding.UTF8.GetBytes("CellStandIn-Document 1\ndoc\nsheet\tLabel=S\n");
            var folder = new PrintNodeModel("分部", "f1");
            for (var i = 1; i <= 11; i++)
            {
                var info = new InfoModel { Id = i, Title = "部位" + i, SerialNumber = 100 + i };
                folder.ChildNodes.Add(new PrintNodeModel(info, new UniteMbNodeModel { Title = "表" + i }, null, null, m => () => blankCell, null, null, null));
            }

            using (var dialog = new ExportSummaryDialog(_bus, _bus, new NLogLogFactory(), () => new List<PrintNodeModel> { folder }, m => null))
            {
                dialog.Show();
                var tree = Field<TreeView>(dialog, "ProjectTreeListView");
                for (var wait = 0; wait < 200 && !(tree.Nodes.Count > 0 && tree.Visible); wait++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Field<Button>(dialog, "SelectAllButton").PerformClick();
                NoMessage(() => Field<Button>(dialog, "BuildSummaryButton").PerformClick());

                // Ten rows a page (rows 3 to 12): the eleventh table opens a second page.
                var cell = Field<AxCell>(dialog, "BuildCell");
                Assert.Equal(2, cell.GetTotalSheets());
                Assert.Equal(new[] { "1", "表1", "部位1", "", "101" }, Enumerable.Range(1, 5).Select(c => cell.GetCellString(c, 3, 0)));
                Assert.Equal(new[] { "11", "表11", "部位11", "", "111" }, Enumerable.Range(1, 5).Select(c => cell.GetCellString(c, 3, 1)));
                Assert.Equal("", cell.GetCellString(1, 4, 1));
            }
        }

        [Fact]
        public void SignatureSettingForm_Confirm_SavesTheCheckedCompaniesInOrderAndHandsTheSettingBack()
        {
            _server.Reply(Api + "signature/getSignSetting", "{\"SignList\":[{\"CompanyId\":7,\"SignOrder\":2}],\"ArchiveCategory\":{\"Name\":\"施工\",\"Code\":\"C1\",\"Path\":\"档案/施工\"}}");
            _server.Reply(Api + "signature/getCompanys", "[{\"Id\":7,\"CompanyType\":1,\"CompanyName\":\"施工单位甲\"},{\"Id\":8,\"CompanyType\":3,\"CompanyName\":\"监理单位乙\"}]");
            _server.Reply(Api + "signature/setSignSetting", "{\"Code\":1,\"Message\":\"ok\"}");

            using (var form = new SignatureSettingForm(_bus, new NLogLogFactory(), 1, 55))
            {
                form.Show();
                Application.DoEvents();
                var grid = Field<DataGridView>(form, "CompanyGridView");
                Assert.Equal(true, grid.Rows[0].Cells[0].Value);
                grid.Rows[1].Cells[0].Value = true;
                grid.Rows[1].Cells[3].Value = "1";
                NoMessage(() => Field<Button>(form, "OkButton").PerformClick());

                var body = JObject.Parse(_server.BodiesOf("POST", Api + "signature/setSignSetting").Single());
                Assert.Equal(55, (long)body["InfoId"]);
                Assert.Equal("C1", (string)body["ACCode"]);
                Assert.Equal(new[] { "7:2", "8:1" }, body["SignList"].Select(m => $"{m["CompanyId"]}:{m["SignOrder"]}"));
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(2, ((SignSettingModel)form.Tag).SignList.Count);
            }
        }

        [Fact]
        public void SubmitSignatureForm_Shown_ListsEachTableWithItsStateAndSetting()
        {
            _server.Reply(Api + "signature/getSubmittableStatus", "{\"Submittable\":false}");
            var infos = new List<InfoModel> { new InfoModel { Id = 5, MbNodeId = 9, Title = "检验批一", State = InfoState.SubmitFail } };

            using (var form = new SubmitSignatureForm(_bus, new NLogLogFactory(), 1, 2, infos, true, (id, type) => null, id => null))
            {
                NoMessage(() => form.Show());

                var row = Field<DataGridView>(form, "SignatureGridView").Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal(new object[] { "检验批一", "失败", "未设置" }, row.Cells.Cast<DataGridViewCell>().Take(3).Select(m => m.FormattedValue));
            }
        }

        [Fact]
        public void CannotPrintTipsDialog_Buy_AsksForThePurchaseWindow()
        {
            var recorder = new BuyWindowRecorder();
            _bus.Register(recorder);
            using (var dialog = new CannotPrintTipsDialog("试用期间不能打印!"))
            {
                dialog.Show();
                Field<Button>(dialog, "OkButton").PerformClick();
                Assert.Equal(1, recorder.Requests);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        /// <summary>示例数: the dialog starts from the settings; 确定 saves its values and fills the range chosen.</summary>
        [Fact]
        public void RandomDialog_SavesTheSettingsAndFillsTheChosenRange()
        {
            _bus.Register(new AppSettingHandlers(new Dictionary<string, string>()));
            _bus.Register(new global::BraroRia.Handlers.JianV41CommandHanlders());
            _bus.Send(new SaveSettingsCommand { RandomPassPercentStart = 90, TFCommonProjectRandomQualifiedPercentEnd = 92 });
            BuildRandomCommand command;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<RandomDialog>().FirstOrDefault(m => m.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    dialog.RandomFillingRangeSelectedCellRadioButton.Checked = true;
                    Field<ComboBox>(dialog, "RandomPassPercentEndComboBox").SelectedItem = "95%";
                    Field<Button>(dialog, "OkButton").PerformClick();
                };
                timer.Start();
                command = BizUtils.ShowRandomDialog(_uiThreadControl, _bus);
            }

            Assert.Equal(RandomFillingRangeType.SelectedCells, command.RandomFillingRange);
            Assert.Equal(new[] { 90, 95, 92 }, new[] { command.RandomPassPercentStart, command.RandomPassPercentEnd, command.TFCommonProjectRandomQualifiedPercentEnd });
            Assert.Equal(95, _bus.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting).RandomPassPercentEnd);
        }
    }
}
