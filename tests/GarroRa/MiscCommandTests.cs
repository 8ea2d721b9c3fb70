using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Events.Mains;
using GarroRa.Handlers;
using GarroRa.Handlers2;
using GarroRa.Models;
using GarroRa.Models.ServerCommands;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Commands.CenterForms.CellSettings;
using Newtonsoft.Json.Linq;
using SyroRex.Bus;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    [Collection("AppContext")]
    public class MiscCommandTests
    {
        [Fact]
        public void CellAsk_GoesToTheAiTabPage()
        {
            var bus = GarroRaStart.NewBus();
            bus.Register(new AiHandlers());
            var tab = new JsRecorder();
            bus.Register(tab);

            bus.Send(new CellAskCommand { MbNodeId = 7, MbNodeType = MbNodeType.Jian, MbNodeTitle = "钢筋检验批", InfoId = 9, Content = "问：C30" });

            var js = Assert.Single(tab.Received);
            Assert.Equal("Ai", js.TabKey);
            Assert.Equal("cellAsk", js.JsCommandType);
            var question = JObject.Parse(js.JsCommandData);
            Assert.Equal(7, (long)question["MbNodeId"]);
            Assert.Equal(9, (long)question["InfoId"]);
            Assert.Equal("问：C30", (string)question["Content"]);
        }

        /// <summary>
        /// A changed template cell is kept locally under its new file id, so it opens with the server gone.
        /// </summary>
        [Fact]
        public void BaoYanDanTemplateCell_UpdatedCellIsServedFromTheLocalCopy()
        {
            using (var server = new StandInServer())
            using (server.SetupProgram(out _))
            {
                var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
                bus.SendAndGetResult(new GetOrLoadNodesCommand(), m => m.ReturnNodes);
                var node = bus.SendAndGetResult(new CreateNodeCommand { NodeType = BaoYanDanType.BaoYanDan, Title = "报验单", CellData = Encoding.UTF8.GetBytes("old") }, m => m.ReturnNode);
                bus.Send(new UpdateNodeCellDataCommand { NodeId = node.Id, CellData = Encoding.UTF8.GetBytes("new") });

                server.Stop();
                try
                {
                    Assert.Equal("new", Encoding.UTF8.GetString(bus.SendAndGetResult(new GetNodeCellDataCommand { NodeId = node.Id }, m => m.ReturnCellData)));
                }
                finally
                {
                    server.Start();
                }
            }
        }

        [Fact]
        public void YnMaterialInfo_AppraiseUnitFallsBackToFirstSettingLine()
        {
            var bus = GarroRaStart.NewBus();
            bus.Register(new UnitProjectDataHandlers());

            var info = bus.SendAndGetResult(new GetYnMaterialInfoCommand.GetYnMaterialInfoCommandData
            {
                BuildUnitName = "1#楼",
                AppraiseUnitSettingProjectMever = "甲检测站" + Environment.NewLine + "乙检测站",
            }, m => m.ReturnInfo);

            Assert.Equal("甲检测站", info.AppraiseUnitName);
            Assert.Equal("1#楼", info.BuildUnitName);
        }

        /// <summary>
        /// Each toolbar code of the server goes to the command of the job it names, as the main window's own buttons send it.
        /// </summary>
        [Theory]
        [InlineData(CommandCodes.Refresh, typeof(RefreshDataCommand))]
        [InlineData(CommandCodes.CellSettingOfJian, typeof(ShowJianSettingCommand))]
        [InlineData(CommandCodes.CellSettingOfGDJian, typeof(ShowJianGDSettingCommand))]
        [InlineData(CommandCodes.CellSettingOfTongFengJian, typeof(ShowJianTFSettingCommand))]
        [InlineData(CommandCodes.CellSettingOfGongLuBaoGaoDang, typeof(ShowBaoGaoDangSettingCommand))]
        [InlineData(CommandCodes.CellSettingOfGongLuPingDingBiao, typeof(ShowPingDingBiaoSettingCommand))]
        [InlineData(CommandCodes.CellSettingOfRandom, typeof(ShowRandomSettngCommand))]
        [InlineData(CommandCodes.CellSettingOfMultipleRandom, typeof(ShowMultipleRandomSettingCommand))]
        [InlineData(CommandCodes.CellSettingOfAveragePassRate, typeof(ShowHglSettingCommand))]
        [InlineData(CommandCodes.CellAdvancePanel, typeof(ShowCellVarManageCommand))]
        [InlineData(CommandCodes.Screenshot, typeof(InsertImageFromCutScreenCommand))]
        [InlineData(CommandCodes.ShowSpecialChar, typeof(ShowInsertSpecialCharCommand))]
        [InlineData(CommandCodes.ShowSwitchProject, typeof(ShowPopUpWindowsCommand))]
        [InlineData(CommandCodes.UnitProjectLinksSimpleSetting, typeof(ShowProjectSettingFormCommand))]
        [InlineData(CommandCodes.UnitProjectLinksSetting, typeof(ShowUnitProjectInfoEditCommand))]
        public void ToolbarCode_SendsTheCommandOfItsJob(string code, Type expected)
        {
            var bus = GarroRaStart.NewBus();
            bus.Register(new IdentityHandlers());
            bus.Register(new AppHandlers(new Form(), new OpenProjectModel(), "tk"));
            var sent = new List<object>();
            bus.Register(Activator.CreateInstance(typeof(Recorder<>).MakeGenericType(expected), sent));

            bus.Send(new ExecuteClientCommand { ClientCommand = new ClientCommand { CommandCode = code } });

            Assert.IsType(expected, Assert.Single(sent));
        }

        /// <summary>查询 and 搜索 open the search of the left tab shown: templates or processes.</summary>
        [Fact]
        public void SearchCodes_OpenTheSearchOfTheLeftTabShown()
        {
            var bus = GarroRaStart.NewBus();
            bus.Register(new AppHandlers(new Form(), new OpenProjectModel(), "tk"));
            var leftTab = new LeftTab();
            bus.Register(leftTab);
            var searches = new EventLog<OpenSearchFormEvent>();
            bus.Register(searches);

            bus.Send(new ExecuteClientCommand { ClientCommand = new ClientCommand { CommandCode = CommandCodes.ShowSearch } });
            leftTab.Tab = GetCurrentLeftTabCommand.TabType.Package;
            bus.Send(new ExecuteClientCommand { ClientCommand = new ClientCommand { CommandCode = CommandCodes.Search } });

            Assert.Equal(new[] { OpenSearchFormEvent.ViewMode.Mb, OpenSearchFormEvent.ViewMode.Package }, searches.Received.Select(m => m.Mode).ToArray());
        }

        /// <summary>A class cell of sheet 67 is taken once, over three cells, before the other cells.</summary>
        [Fact]
        public void SummaryEvaluation_ClassCellIsTakenOnce()
        {
            var items = global::GarroRa.Utils.SummaryUtils.ExtractEvaluationData(67, new[] { "I类围岩", "符合要求" });

            Assert.Equal(new[] { "I类围岩:3", "符合要求:1" }, items.Select(m => m.Text + ":" + m.OccupyCells).ToArray());
        }

        /// <summary>An upload to the file store carries the authorization it was given.</summary>
        [Fact]
        public void StorePut_SendsTheAuthorization()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var request = listener.GetContextAsync().ContinueWith(t =>
                {
                    var auth = t.Result.Request.Headers["Authorization"];
                    t.Result.Response.Close();
                    return auth;
                });

                global::GarroRa.Utils.QCloudUtils.Put(url + "cell.data", "q-sign-algorithm=sha1", new byte[] { 1, 2 });

                Assert.Equal("q-sign-algorithm=sha1", request.Result);
            }
        }

        private class Recorder<T> : ICommandHandler<T>
        {
            private readonly List<object> _sent;

            public Recorder(List<object> sent)
            {
                _sent = sent;
            }

            public void Handle(T command)
            {
                _sent.Add(command);
            }
        }

        private class LeftTab : ICommandHandler<GetCurrentLeftTabCommand>
        {
            public GetCurrentLeftTabCommand.TabType Tab = GetCurrentLeftTabCommand.TabType.Mb;

            public void Handle(GetCurrentLeftTabCommand command)
            {
                command.ReturnCurrentTab = Tab;
            }
        }

        /// At a start the saved tables left from the last run are uploaded, except those already uploaded then.
        /// </summary>
        [Fact]
        public void ChangedCells_AtStart_UploadsOnlyTheTablesNotYetUploaded()
        {
            var bus = GarroRaStart.NewBus();
            var uploads = new UploadRecorder();
            bus.Register(uploads);
            const long projectId = 77;
            foreach (var id in new[] { "uploaded", "pending" })
            {
                var path = global::GarroRa.Utils.PathUtils.GetChangeCellPath(projectId, id);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, Encoding.UTF8.GetBytes(id));
            }
            File.WriteAllText(global::GarroRa.Utils.PathUtils.GetChangeCellListPathV2(projectId),
                "[{\"Id\":\"uploaded\",\"InfoId\":1,\"Deleted\":true},{\"Id\":\"pending\",\"InfoId\":2}]");

            new InfoChangedCellHandlers(projectId);

            var watch = Stopwatch.StartNew();
            while (!uploads.Received.Contains(2) && watch.ElapsedMilliseconds < 15000)
            {
                Thread.Sleep(50);
            }
            Assert.Equal(new long[] { 2 }, uploads.Received.ToArray());
        }

        private class UploadRecorder : ICommandHandler<UpdateCellCommand>
        {
            public readonly ConcurrentQueue<long> Received = new ConcurrentQueue<long>();

            public void Handle(UpdateCellCommand command)
            {
                Received.Enqueue(command.InfoId);
            }
        }

        private class JsRecorder : ICommandHandler<InvokeRightTabPageJsCommand>
        {
            public readonly List<InvokeRightTabPageJsCommand> Received = new List<InvokeRightTabPageJsCommand>();

            public void Handle(InvokeRightTabPageJsCommand command)
            {
                Received.Add(command);
            }
        }
    }
}
