// Stand-in for the remote project API server: its storage, a JSON-file store of entity lists
// (one file per list under <dataFolder>/db, items keyed by an auto-increment id), and the request
// context the route handlers read.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProjectApiServer
{
    static class Db
    {
        static string _dir;
        static readonly Dictionary<string, JObject> Tables = new Dictionary<string, JObject>();
        static readonly Dictionary<string, string> Saved = new Dictionary<string, string>();

        public static void Open(string dir)
        {
            _dir = dir;
            Directory.CreateDirectory(dir);
        }

        /// <summary>The id field of a list: "MbId" for template catalogues, "Id" elsewhere.</summary>
        public static string Key(string table) => table == "mbs" ? "MbId" : "Id";

        static JObject Table(string table)
        {
            if (!Tables.TryGetValue(table, out var t))
            {
                var file = Path.Combine(_dir, table + ".json");
                var text = File.Exists(file) ? File.ReadAllText(file) : null;
                t = text != null ? JObject.Parse(text) : new JObject { ["NextId"] = 1L, ["Items"] = new JArray() };
                Tables[table] = t;
                Saved[table] = text;
            }
            return t;
        }

        /// <summary>The id the next item of a list gets unless it brings one.</summary>
        public static long NextId(string table) => (long)Table(table)["NextId"];

        public static List<JObject> All(string table) => ((JArray)Table(table)["Items"]).Cast<JObject>().ToList();

        /// <summary>Stores an item, giving it the next id unless it has one, and returns the stored item.</summary>
        public static JObject Insert(string table, JObject item)
        {
            var t = Table(table);
            var key = Key(table);
            if (item.Parent != null)
            {
                item = (JObject)item.DeepClone();
            }
            var id = (long?)item[key] ?? 0;
            if (id <= 0)
            {
                id = (long)t["NextId"];
            }
            item[key] = id;
            t["NextId"] = Math.Max((long)t["NextId"], id + 1);
            ((JArray)t["Items"]).Add(item);
            return item;
        }

        public static int Remove(string table, Func<JObject, bool> match)
        {
            var gone = All(table).Where(match).ToList();
            foreach (var item in gone)
            {
                item.Remove();
            }
            return gone.Count;
        }

        /// <summary>Writes every list whose content changed since it was read or last written.</summary>
        public static void Flush()
        {
            foreach (var kv in Tables)
            {
                var text = kv.Value.ToString(Formatting.Indented);
                if (Saved[kv.Key] != text)
                {
                    File.WriteAllText(Path.Combine(_dir, kv.Key + ".json"), text);
                    Saved[kv.Key] = text;
                }
            }
        }

        /// <summary>Drops the unsaved changes: lists are read again from their files on next use.</summary>
        public static void Rollback()
        {
            Tables.Clear();
            Saved.Clear();
        }

        /// <summary>The scalar value of a token as text, null for null or missing.</summary>
        public static string S(JToken t) => t is JValue v && v.Value != null ? Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture) : null;

        public static long? L(JToken t) => string.IsNullOrEmpty(S(t)) ? (long?)null : long.Parse(S(t));
    }

    /// <summary>One request: its query, body, caller and project.</summary>
    class Ctx
    {
        public HttpListenerRequest Req;
        public NameValueCollection Q;
        public JToken Raw;
        public JObject Body = new JObject();
        public string Token;
        public JObject User, Session, Member, Project;
        public long Pid;

        /// <summary>A query parameter, else a body field (names without regard to case).</summary>
        public JToken V(string name) => Q[name] != null ? new JValue(Q[name]) : Body.GetValue(name, StringComparison.OrdinalIgnoreCase);

        public long? LN(string name) => Db.L(V(name));

        public long L(string name) => LN(name) ?? throw new ApiError(400, "缺少参数: " + name);

        /// <summary>The items of a list that belong to this request's project.</summary>
        public List<JObject> P(string table) => Db.All(table).Where(i => (long?)i["ProjectId"] == Pid).ToList();

        public JObject Get(string table, long? id) => id == null ? null : P(table).FirstOrDefault(i => (long?)i[Db.Key(table)] == id);

        public JObject Need(string table, long? id) => Get(table, id) ?? throw new ApiError(404, $"{table} {id} 不存在");

        public JObject Add(string table, JObject item)
        {
            item["ProjectId"] = Pid;
            return Db.Insert(table, item);
        }

        /// <summary>
        /// The fields of a request object as stored: command results (Return*), ApiUrl and
        /// ProjectId are dropped, and each "...FilePath" becomes "...FileId" of the stored file.
        /// </summary>
        public JObject Fields(JObject src)
        {
            var o = new JObject();
            foreach (var p in src.Properties())
            {
                var n = p.Name;
                if (n.StartsWith("Return", StringComparison.OrdinalIgnoreCase) || n == "ApiUrl" || n == "ProjectId")
                {
                    continue;
                }
                if (n.EndsWith("FilePath"))
                {
                    o[n.Substring(0, n.Length - 8) + "FileId"] = FileId(p.Value);
                }
                else
                {
                    o[n] = p.Value;
                }
            }
            return o;
        }

        /// <summary>Turns a store path (an upload's FilePath or a stored file's Path) into a file id.</summary>
        public JToken FileId(JToken path)
        {
            var p = Db.S(path)?.TrimStart('/');
            if (string.IsNullOrEmpty(p))
            {
                return JValue.CreateNull();
            }
            var known = Db.All("files").FirstOrDefault(f => (string)f["Path"] == p);
            if (known != null)
            {
                return known["Id"];
            }
            var full = Server.FilePath(p);
            if (!File.Exists(full))
            {
                throw new ApiError(400, "文件未上传: " + p);
            }
            return Db.Insert("files", new JObject
            {
                ["Path"] = p,
                ["Name"] = Path.GetFileName(p),
                ["Length"] = new FileInfo(full).Length,
                ["CreatedTime"] = DateTime.Now,
            })["Id"];
        }
    }
}
