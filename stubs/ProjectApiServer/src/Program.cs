// Stand-in for the remote project API server and its cloud file store, which the program reaches
// over HTTP (GarroRa.Handlers.*ApiHandlers, QCloudUtils, the WebClient downloads).
//
// Start:  mono ProjectApiServer.exe <port> [dataFolder]
//         Listens on http://127.0.0.1:<port>/ only. dataFolder defaults to "data" beside the exe;
//         a new folder is seeded with two projects (see Seed.cs), a template catalogue and
//         template cell files. The seeded user's token is printed at start ("TOKEN <token>") and
//         kept in <dataFolder>/db/users.json.
//
// Wire convention (the program's ApiRequest follows it):
//   Addresses   /api/project/{projectId}/{route}  the project API (OpenProjectModel.ClientProjectApiUrlBase
//                                                 is ".../api/project"; GetProjectApiBase(pid) = base + "/" + pid + "/")
//               /api/{route}                      the routes reached through the "apiUrl" setting + "/api/"
//                                                 (common/GetBaoYanDanMb, common/SaveUserProjectBgd, common/GetUserProjectBgd);
//                                                 the project is the session's one
//               /files/{path}                     the file store: GET the bytes (no token), PUT the bytes
//                                                 to a PutUrl handed out by common/getTempFileUploadInfo
//               /page/...                         plain placeholder web pages (ClientProjectPageUrlBase = ".../page")
//   Routes are matched without regard to case. Every /api/ request carries the token in the HTTP header
//   "Token" (the query parameter "token" is accepted too, for web pages).
//   Requests: query parameters for GET; JSON bodies with the C# property names (PascalCase, Newtonsoft
//   defaults, enums as numbers, dictionaries as objects keyed by id) for POST, except the commands
//   posted whole, whose lower-case fields stay as declared (fileOrderIds, delRemark, isSign, partId,
//   infoIds, documentIds, infoIdsAndStates, list); form posts (application/x-www-form-urlencoded) for
//   info/GetInfoById, info/UpdateInfoVersionUser and infoversionhistory/UpdateInfoVersionHistoryRestore.
//   Replies: 200 with the raw JSON of the payload model, no envelope; "null" when there is none.
//   Errors: a non-2xx status with the body {"Message":"..."}.
//   Every URL in a reply is built from the address this server listens on.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProjectApiServer
{
    /// <summary>An error answered as a non-2xx status with {"Message":...}.</summary>
    class ApiError : Exception
    {
        public int Status;
        public ApiError(int status, string message) : base(message) { Status = status; }
    }

    static class Server
    {
        public static string BaseUrl;
        public static string FilesDir;
        static readonly object Gate = new object();

        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: ProjectApiServer.exe <port> [dataFolder]");
                return 2;
            }
            var dataDir = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
            BaseUrl = $"http://127.0.0.1:{port}/";
            FilesDir = Path.Combine(dataDir, "files");
            Db.Open(Path.Combine(dataDir, "db"));
            if (!Db.All("projects").Any())
            {
                Seed.Run();
            }
            Routes.RegenAll();
            Db.Flush();

            var listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Console.WriteLine($"ProjectApiServer listening on {BaseUrl} data {dataDir}");
            Console.WriteLine("TOKEN " + Db.All("users").First()["Token"]);
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        static void Serve(HttpListenerContext hc)
        {
            int status = 200;
            string json;
            var path = hc.Request.Url.AbsolutePath;
            try
            {
                if (path.StartsWith("/files/", StringComparison.OrdinalIgnoreCase))
                {
                    ServeFile(hc, Uri.UnescapeDataString(path.Substring(7)));
                    return;
                }
                if (path.StartsWith("/page/", StringComparison.OrdinalIgnoreCase))
                {
                    var html = $"<html><head><meta charset=\"utf-8\"><title>{HttpUtility.HtmlEncode(path)}</title></head><body><p>{HttpUtility.HtmlEncode(path)}</p></body></html>";
                    Reply(hc, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
                    return;
                }
                lock (Gate)
                {
                    // A request either stores all its changes or, when it fails, none of them.
                    try
                    {
                        json = JsonConvert.SerializeObject(Dispatch(hc.Request, path));
                        Db.Flush();
                    }
                    catch
                    {
                        Db.Rollback();
                        throw;
                    }
                }
                json = Regex.Replace(json, "(?<!\\\\)\"~/", "\"" + BaseUrl);
            }
            catch (Exception e)
            {
                var err = e as ApiError;
                status = err?.Status ?? 500;
                json = JsonConvert.SerializeObject(new { Message = e.Message });
                Console.Error.WriteLine($"{hc.Request.HttpMethod} {path} -> {status} {e.Message}");
            }
            Reply(hc, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
        }

        static object Dispatch(HttpListenerRequest req, string path)
        {
            var c = new Ctx { Req = req, Q = HttpUtility.ParseQueryString(req.Url.Query, Encoding.UTF8) };
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || !parts[0].Equals("api", StringComparison.OrdinalIgnoreCase))
            {
                throw new ApiError(404, "未知地址: " + path);
            }
            long? pid = null;
            var skip = 1;
            if (parts[1].Equals("project", StringComparison.OrdinalIgnoreCase) && parts.Length > 3 && long.TryParse(parts[2], out var p))
            {
                pid = p;
                skip = 3;
            }
            var route = string.Join("/", parts.Skip(skip));
            if (!Routes.Table.TryGetValue(route, out var handler))
            {
                throw new ApiError(404, "未知接口: " + route);
            }
            ReadBody(c);

            c.Token = req.Headers["Token"] ?? c.Q["token"];
            if (string.IsNullOrEmpty(c.Token))
            {
                throw new ApiError(401, "未登录");
            }
            c.Session = Db.All("sessions").FirstOrDefault(s => (string)s["Token"] == c.Token);
            var userId = c.Session != null ? (long)c.Session["UserId"] : (long?)Db.All("users").FirstOrDefault(u => (string)u["Token"] == c.Token)?["Id"];
            c.User = userId == null ? null : Db.All("users").FirstOrDefault(u => (long)u["Id"] == userId);
            if (c.User == null)
            {
                throw new ApiError(401, "登录已失效");
            }
            c.Pid = pid ?? (long?)c.Session?["ProjectId"] ?? Db.All("members").Where(m => (long)m["UserId"] == userId).Select(m => (long)m["ProjectId"]).FirstOrDefault();
            c.Member = Db.All("members").FirstOrDefault(m => (long)m["ProjectId"] == c.Pid && (long)m["UserId"] == userId);
            c.Project = Db.All("projects").FirstOrDefault(x => (long)x["Id"] == c.Pid);
            if (c.Member == null || c.Project == null)
            {
                throw new ApiError(403, "无权访问该工程");
            }
            var result = handler(c);
            if (route.StartsWith("tablePackage/", StringComparison.OrdinalIgnoreCase))
            {
                Routes.RegenSets(c);
            }
            return result;
        }

        /// <summary>JSON bodies become c.Raw/c.Body; form fields become a JObject of strings.</summary>
        static void ReadBody(Ctx c)
        {
            if (!c.Req.HasEntityBody)
            {
                return;
            }
            string text;
            using (var r = new StreamReader(c.Req.InputStream, Encoding.UTF8))
            {
                text = r.ReadToEnd();
            }
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            if ((c.Req.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                NameValueCollection form = HttpUtility.ParseQueryString(text, Encoding.UTF8);
                foreach (string k in form.AllKeys.Where(k => k != null))
                {
                    c.Body[k] = form[k];
                }
                return;
            }
            try
            {
                c.Raw = JToken.Parse(text);
            }
            catch (JsonException e)
            {
                throw new ApiError(400, "请求内容不是有效的JSON: " + e.Message);
            }
            c.Body = c.Raw as JObject ?? new JObject();
        }

        /// <summary>Maps a store path to a full path inside the files folder.</summary>
        public static string FilePath(string rel)
        {
            var full = Path.GetFullPath(Path.Combine(FilesDir, rel.TrimStart('/')));
            if (!full.StartsWith(FilesDir + Path.DirectorySeparatorChar))
            {
                throw new ApiError(400, "文件路径无效: " + rel);
            }
            return full;
        }

        static void ServeFile(HttpListenerContext hc, string rel)
        {
            var full = FilePath(rel);
            if (hc.Request.HttpMethod == "PUT")
            {
                byte[] data;
                using (var ms = new MemoryStream())
                {
                    hc.Request.InputStream.CopyTo(ms);
                    data = ms.ToArray();
                }
                lock (Gate)
                {
                    if (!Routes.PendingUploads.TryGetValue(rel, out var length))
                    {
                        throw new ApiError(403, "上传地址无效或已使用: " + rel);
                    }
                    if (length >= 0 && length != data.Length)
                    {
                        throw new ApiError(400, $"上传长度不符: {data.Length} / {length}");
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(full));
                    File.WriteAllBytes(full, data);
                    Routes.PendingUploads.Remove(rel);
                }
                Reply(hc, 200, "text/plain", new byte[0]);
                return;
            }
            if (!File.Exists(full))
            {
                throw new ApiError(404, "文件不存在: " + rel);
            }
            var type = full.EndsWith(".json") ? "application/json; charset=utf-8" : "application/octet-stream";
            Reply(hc, 200, type, File.ReadAllBytes(full));
        }

        static void Reply(HttpListenerContext hc, int status, string type, byte[] body)
        {
            try
            {
                hc.Response.StatusCode = status;
                hc.Response.ContentType = type;
                hc.Response.ContentLength64 = body.Length;
                hc.Response.OutputStream.Write(body, 0, body.Length);
                hc.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("reply failed: " + e.Message);
            }
        }
    }
}
