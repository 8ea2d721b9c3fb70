using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Handlers;
using GarroRa.Handlers.Apis;
using GarroRa.Handlers2;
using GarroRa.Models;
using GarroRa.Utils;
using BraroRia.Commands.Common;
using BraroRia.Handlers;
using BraroRia.Links;
using Newtonsoft.Json;
using NortaNia;
using NortaNia.Models;
using NYCCPApp.Tests.TableRules;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Logging;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    [Collection("AppContext")]
    public class InfoCellUtilsTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly InProcessBus _bus = GarroRaStart.NewBus();
        private readonly Dictionary<string, string> _replies = new Dictionary<string, string>();

        public InfoCellUtilsTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var root = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(root);
            _listener.Start();
            Task.Run(Serve);
            var apiUrl = root + "api/project/1/";
            _bus.Register(new ApiHandlers(apiUrl, "tk", 1));
            _bus.Register(new InfoApiHandlers(apiUrl, "tk", 1));
            _bus.Register(new InfoDataHandlers());
            _bus.Register(new UnitProjectDataHandlers());
            _bus.Register(new LinkHandlers());
            _bus.Register(new ProjectHandlers());
            _bus.Register(new AppSettingHandlers(null));
            _bus.Register(new CommonHandlers());
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>Answers each request with the reply registered for the end of its path.</summary>
        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); } catch (HttpListenerException) { return; }
                var path = ctx.Request.Url.AbsolutePath;
                var reply = Encoding.UTF8.GetBytes(_replies.TryGetValue(path.Substring(path.LastIndexOf("/1/") + 3), out var r) ? r : "null");
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
        }

        [Theory]
        [InlineData(InfoState.Draft, "昆明")]
        [InlineData(InfoState.Submitted, null)]
        public void EditCellAction_TakesStateFromApi_AndWritesLinkVarsOnlyWhileEditable(InfoState serverState, string expectedVar)
        {
            _replies["info/infos"] = "[{\"Id\":5,\"UnitProjectId\":1,\"MbNodeId\":7,\"Title\":\"一层\",\"TableCellFileId\":9,\"State\":0}]";
            _replies["common/getLinkSettings"] = JsonConvert.SerializeObject(new Dictionary<string, string> { { "a122", "昆明" + Environment.NewLine + "大理" } });
            _replies["info/GetPartAndInfos"] = "{\"infoIds\":[5],\"infoIdsAndStates\":{\"5\":" + (int)serverState + "}}";
            _bus.Send(new GetOrLoadInfosCommand { UnitProjectId = 1 });
            _bus.Send(new GetOrLoadLinksCommand { UnitProjectId = 1 });
            var info = _bus.SendAndGetResult(new GetInfoCommand { InfoId = 5 }, m => m.ReturnInfo);
            var cell = BraroRiaStart.NewCell();
            LinkUtils.SetLinkModel(cell, BraroRiaStart.At(0, 2, 2), "a122", null);
            var log = new ErrorLog();

            InfoCellUtils.CreateEditCellAction(new DefaultUnitProjectSettingAccess(_bus, 1), info, _bus, log)(cell);

            Assert.Empty(log.Errors);
            Assert.Equal(serverState, info.State);
            Assert.Equal(expectedVar, NullIfEmpty(CellUtils.GetStringVarContent(cell, "a122")));
            CellUtils.Release(cell);
        }

        /// <summary>After Delete the statistics are recalculated from the cell on the form's thread.</summary>
        [Fact]
        public void KeyDownAction_Delete_RecalculatesOnTheFormThread()
        {
            var stats = new StatRecorder();
            _bus.Register(stats);
            using (var form = new System.Windows.Forms.Form())
            {
                var cell = BraroRiaStart.NewCell();
                _ = form.Handle;

                InfoCellUtils.CreateKeyDownAction(form, _bus, false)(cell, new KeyDownEventModel { KeyCode = 46 });
                var until = DateTime.Now.AddSeconds(10);
                while (stats.ThreadId == 0 && DateTime.Now < until)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, stats.ThreadId);
                CellUtils.Release(cell);
            }
        }

        private class StatRecorder : ICommandHandler<UpdateRandomStatInfoCommand>
        {
            public int ThreadId;

            public void Handle(UpdateRandomStatInfoCommand command)
            {
                ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            }
        }

        private static string NullIfEmpty(string s) => string.IsNullOrEmpty(s) ? null : s;

        private class ErrorLog : ILog
        {
            public readonly List<string> Errors = new List<string>();
            public bool IsDebugEnabled => false;
            public void Debug(string message) { }
            public void Debug(string message, Exception exception) { }
            public void DebugFormat(string format, params object[] args) { }
            public void Info(string message) { }
            public void Info(string message, Exception exception) { }
            public void InfoFormat(string format, params object[] args) { }
            public void Warn(string message) { }
            public void Warn(string message, Exception exception) { }
            public void WarnFormat(string format, params object[] args) { }
            public void Error(string message) => Errors.Add(message);
            public void Error(string message, Exception exception) => Errors.Add(message + exception);
            public void ErrorFormat(string format, params object[] args) => Errors.Add(format);
            public void Error(Exception exception) => Errors.Add(exception.ToString());
            public void Fatal(string message) => Errors.Add(message);
            public void Fatal(string message, Exception exception) => Errors.Add(message + exception);
            public void FatalFormat(string format, params object[] args) => Errors.Add(format);
        }
    }
}
