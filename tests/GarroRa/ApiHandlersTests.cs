using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Apis.SelfMbs;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Handlers;
using GarroRa.Handlers.Apis;
using GarroRa.Models;
using Newtonsoft.Json.Linq;
using SyroRex.Bus.Impls;
using SyroRex.Exceptions;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    [Collection("AppContext")]
    public class ApiHandlersTests : IDisposable
    {
        private const string Token = "tk-1";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;
        private readonly InProcessBus _bus = GarroRaStart.NewBus();
        private HttpListenerRequest _request;
        private string _body;

        public ApiHandlersTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _root = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(_root);
            _listener.Start();
            var apiUrl = _root + "api/project/1/";
            _bus.Register(new ApiHandlers(apiUrl, Token, 1));
            _bus.Register(new InfoApiHandlers(apiUrl, Token, 1));
            _bus.Register(new TablePackageApiHandlers(apiUrl, Token, 1));
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>Answers the next request with status and reply, keeping the request and its body.</summary>
        private Task Answer(int status, string reply)
        {
            return Task.Run(() =>
            {
                var ctx = _listener.GetContext();
                _request = ctx.Request;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    _body = reader.ReadToEnd();
                }
                var bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
        }

        private void AssertRequest(string method, string pathAndQuery)
        {
            Assert.Equal(method, _request.HttpMethod);
            Assert.Equal(pathAndQuery, _request.Url.PathAndQuery);
            Assert.Equal(Token, _request.Headers["Token"]);
        }

        [Fact]
        public async Task AddNode_PostsJsonAndMapsReply()
        {
            var served = Answer(200, "{\"Id\":7,\"CellFileId\":9}");
            var command = new AddNodeCommand { ParentNodeId = null, NodeType = MbNodeType.Jian, Title = "表一", SortNo = 2, CellFilePath = "tmp/a.data" };

            _bus.Send(command);

            await served;
            AssertRequest("POST", "/api/project/1/selfmb/AddNode");
            Assert.StartsWith("application/json", _request.ContentType);
            var body = JObject.Parse(_body);
            Assert.Equal("表一", (string)body["Title"]);
            Assert.Equal((int)MbNodeType.Jian, (int)body["NodeType"]);
            Assert.Equal("tmp/a.data", (string)body["CellFilePath"]);
            Assert.Equal(JTokenType.Null, body["ParentNodeId"].Type);
            Assert.Equal(7, command.ReturnResult.Id);
            Assert.Equal(9, command.ReturnResult.CellFileId);
        }

        [Fact]
        public async Task AddFolder_PostsJsonAndMapsReply()
        {
            var served = Answer(200, "{\"Id\":12}");
            var command = new AddFolderCommand { OfficialMb = true, MbNodeId = 4, UnitProjectId = 2, Name = "目录", SortNo = 3 };

            _bus.Send(command);

            await served;
            AssertRequest("POST", "/api/project/1/info/addFolder");
            Assert.Equal(JObject.Parse("{\"Name\":\"目录\",\"MbNodeId\":4,\"OfficialMb\":true,\"UnitProjectId\":2,\"SortNo\":3}"), JObject.Parse(_body), JToken.EqualityComparer);
            Assert.Equal(12, command.ReturnId);
        }

        [Fact]
        public async Task OtherProjectSet_GoesToThatProjectsBase()
        {
            var served = Answer(200, "{\"Id\":3,\"Name\":\"S\",\"DataVersion\":5}");
            var command = new GetOtherProjectTablePackageSetCommand { ProjectId = 8, SetId = 3 };

            _bus.Send(command);

            await served;
            AssertRequest("GET", "/api/project/8/tablePackage/GetSet?id=3");
            Assert.Equal("S", command.ReturnSet.Name);
            Assert.Equal(5, command.ReturnSet.DataVersion);
        }

        [Fact]
        public async Task ErrorReply_RaisesBizExceptionWithServerMessage()
        {
            var served = Answer(404, "{\"Message\":\"infos 5 不存在\"}");

            var e = Assert.Throws<BizException>(() => _bus.Send(new TrashCommand { Id = 5 }));

            await served;
            AssertRequest("GET", "/api/project/1/info/trash?id=5");
            Assert.Equal("infos 5 不存在", e.Message);
        }

        [Fact]
        public async Task BatchPlannedDateRejected_RaisesBizExceptionWithServerMessage()
        {
            var served = Answer(200, "{\"Code\":0,\"Message\":\"计划时间未保存\"}");
            var command = new SetBatchPlannedCompletionDateCommand { Ids = new List<long> { 11, 12 }, PlanDate = new DateTime(2024, 5, 6) };

            var e = Assert.Throws<BizException>(() => _bus.Send(command));

            await served;
            AssertRequest("POST", "/api/project/1/tablePackage/setBatchPlannedCompletionDate");
            Assert.Equal("计划时间未保存", e.Message);
        }
    }
}
