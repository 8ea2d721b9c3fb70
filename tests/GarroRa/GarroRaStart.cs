using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GarroRa.Utils;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Logging;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// Joins the bus as the start does: SpringContainer in AppContext, one InProcessBus as sender and
    /// publisher, NLog factory; handlers are created after that and registered on the bus.
    /// </summary>
    internal static class GarroRaStart
    {
        public static InProcessBus NewBus()
        {
            var container = new SpringContainer();
            var bus = new InProcessBus();
            container.RegisterSignleton<ICommandSender, InProcessBus>(bus);
            container.RegisterSignleton<IEventPublisher, InProcessBus>(bus);
            container.RegisterSignleton<ILogFactory, NLogLogFactory>(new NLogLogFactory());
            SyroRex.AppContext.Container = container;
            return bus;
        }
    }

    /// <summary>Records published events of type T.</summary>
    internal class EventLog<T> : IEventHandler<T>
    {
        public readonly List<T> Received = new List<T>();

        public void Handle(T e)
        {
            Received.Add(e);
        }
    }

    /// <summary>
    /// A project API and file store on 127.0.0.1 for tests: answers each path with the reply set for it
    /// (404 with a Message otherwise) and keeps every request as "METHOD path" and its body.
    /// </summary>
    internal class TestApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _replies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
        public readonly string Root;

        public TestApiServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Root);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Project 1's API base, as ApiHandlerBase takes it.</summary>
        public string ApiUrl => Root + "api/project/1/";

        /// <summary>Sets the reply for a path under Root (e.g. "api/project/1/selfmb/GetNodes").</summary>
        public void Reply(string path, string body)
        {
            lock (_replies)
            {
                _replies[path] = body;
            }
        }

        /// <summary>Bodies of the requests made to path, in order.</summary>
        public List<string> BodiesOf(string method, string path)
        {
            lock (Requests)
            {
                return Requests.FindAll(m => m.Key == method + " " + path).ConvertAll(m => m.Value);
            }
        }

        /// <summary>"METHOD path" of every request so far, read under the server thread's lock.</summary>
        public List<string> Keys()
        {
            lock (Requests)
            {
                return Requests.ConvertAll(m => m.Key);
            }
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var path = ctx.Request.Url.AbsolutePath.TrimStart('/');
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    var body = reader.ReadToEnd();
                    lock (Requests)
                    {
                        Requests.Add(new KeyValuePair<string, string>(ctx.Request.HttpMethod + " " + path, body));
                    }
                }
                string reply;
                lock (_replies)
                {
                    _replies.TryGetValue(path, out reply);
                }
                ctx.Response.StatusCode = reply == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(reply ?? "{\"Message\":\"no reply for " + path + "\"}");
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }

    [CollectionDefinition("AppContext")]
    public class AppContextCollection
    {
    }
}
