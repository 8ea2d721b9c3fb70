/*
 * Serves local files over HTTP on localhost so they can be fetched by URL. AddFile registers a
 * path under a new GUID and returns its URL, and StartIfNot starts the listener once. Handle
 * answers each request, issuing the next BeginGetContext before it processes the current one so
 * later requests keep being accepted. The listener and the GUID-to-path dictionary are shared by
 * callers and the callback threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace GarroRa.Utils
{
    /// <summary>
    /// 项目专用，启动一个http服务器，用于插件内有些文件要在cef访问
    /// </summary>
    class HttpServer
    {
        private HttpListener _listener;
        private int _port;
        /// <summary>
        /// Entries are only ever added, so a URL returned by AddFile keeps resolving for as long as
        /// this object lives.
        /// </summary>
        private Dictionary<string, string> fileMappings = new Dictionary<string, string>();

        /// <summary>
        /// Picks a port from 10000 to 65534, because Random.Next excludes its upper bound. Nothing
        /// listens until StartIfNot runs.
        /// </summary>
        public HttpServer()
        {
            // 使用一个随机端口号
            _port = new Random().Next(10000, 65535);
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://localhost:{_port}/");
        }

        public void StartIfNot()
        {
            // The check runs both before and after taking the lock. The already-running case skips
            // locking, and two concurrent first calls still start the listener only once.
            if (_listener.IsListening){
                return;
            }

            lock(typeof(HttpServer))
            {
                if (_listener.IsListening){
                    return;
                }
                _listener.Start();
                // Starts the accept loop; Handle re-issues this call for each later request.
                _listener.BeginGetContext(new AsyncCallback(Handle), null);
            }
        }

        private void Handle(IAsyncResult res)
        {
            // Once the listener has stopped, a pending callback exits here without re-arming.
            if (!_listener.IsListening)
                return;
            // 请求下一次参数
            _listener.BeginGetContext(new AsyncCallback(Handle), null);
            // 拿到当前请求上下文
            HttpListenerContext context = _listener.EndGetContext(res);
            // 请求
            HttpListenerRequest request = context.Request;
            // 响应
            HttpListenerResponse response = context.Response;
            string url = request.Url.PathAndQuery; // 前面没有域名和端口的 /login

            // 根据路径判断文件是否在字典中
            if (url.StartsWith("/file/"))
            {
                // The whole rest of PathAndQuery becomes the key, so a URL with a query string
                // misses the dictionary and gets a 404.
                string guid = url.Substring("/file/".Length);
                if (fileMappings.ContainsKey(guid))
                {
                    string path = fileMappings[guid];
                    // 读取文件的二进制流
                    byte[] bytes;
                    try
                    {
                        bytes = File.ReadAllBytes(path);
                    }
                    catch (IOException)
                    {
                        // A file that was deleted or cannot be read after registration answers 404
                        // instead of 200.
                        response.StatusCode = 404;
                        response.Close();
                        return;
                    }
                    response.StatusCode = 200;
                    response.ContentType = "application/octet-stream";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    response.Close();
                    return;
                }
            }


            // 404
            response.StatusCode = 404;
            response.Close();
        }

        public string AddFile(string localFilePath)
        {
            string guid = Guid.NewGuid().ToString();
            fileMappings.Add(guid, localFilePath);
            return $"http://localhost:{_port}/file/{guid}";
        }

        public bool IsRun()
        {
            return _listener.IsListening;
        }
    }
}
