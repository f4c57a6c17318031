// Stand-in for the game's web server (the real one is not rebuilt), written from the game's calls in src/.
//
// What it answers (HttpListener on 127.0.0.1):
//   POST .../{anything}.asmx/{Method}  form fields     -> <string xmlns="http://tempuri.org/">VALUE</string>
//   GET  .../{Method}.ashx?rand=1&k=v  raw query       -> {"code":"0","message":"执行成功","data":DATA}
//                                                         (data always last: Config.Parse_DeptPolicy cuts on it)
//   GET  /download/{file}                               -> the file from download/ beside this assembly
//   GET  any path ending in .png (any case)             -> a small blank PNG
//   GET/POST /httpserver.json (WebPage.ConnectHttpServer) -> {"url":"<this server>/Api"}
//
// HOW TO ADD A METHOD (from any file: `public partial class Server`):
//   write an instance method named exactly like the game's method, taking one Req and returning object:
//       object Get_Ping(Req r) { return "1"; }
//   The same handler answers both transports (r.Asmx tells which one asked). What it returns:
//     string    -> ASMX: the text;           ASHX: data is that JSON string
//     JsonNode  -> ASMX: its JSON text;      ASHX: data is that JSON value
//     Fail(msg) -> ASMX: HTTP 500 with msg;  ASHX: code "1" with msg
// Without a handler (generic fallback):
//     Set_X  stores r["value"] (else the other fields as a JSON object) under X for (gameuid, iyear) -> "1"
//     Get_X  answers Read(gameuid, iyear, X): stored value, else start.json "values".X, else "0"
//     other  -> Fail.
// State: Users, Games, and a key/value store per (gameuid, year); start figures come from start.json.
// Env: GAMESERVER_VERBOSE (any value) prints each request line to stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>One request of the game: its method name, transport and fields (case-insensitive names).</summary>
    public class Req
    {
        public string Method = "";
        public bool Asmx;
        public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal Server server;

        /// <summary>A field's value, "" when not sent.</summary>
        public string this[string name] { get { string v; return Fields.TryGetValue(name, out v) ? v ?? "" : ""; } }
        public bool Has(string name) { return Fields.ContainsKey(name); }
        public string GameUid { get { return this["gameuid"]; } }
        public string UserUid { get { return this["useruid"]; } }
        public string Key { get { return this["key"]; } }
        /// <summary>The year asked (iyear, without stray quotes), else the game's current year, else "1".</summary>
        public string Year
        {
            get
            {
                string y = this["iyear"].Trim().Trim('"').Trim();
                if (y.Length > 0) return y;
                GameRec g = server.FindGame(GameUid);
                return g != null ? g.iyear.ToString() : "1";
            }
        }
    }

    public class UserRec
    {
        public string useruid = "", username = "", phone = "", teamname = "", role = "";
    }

    /// <summary>A game = one company row of a user (Get_Companys).</summary>
    public class GameRec
    {
        public string gameuid = "", useruid = "", compuid = "", company = "", teamname = "", role = "";
        public int iyear = 1;
    }

    /// <summary>A reply for a request that cannot be served.</summary>
    public class Failure { public string Message; }

    public partial class Server
    {
        public string BaseUrl { get; private set; }
        public JsonObject StartData;                       // start.json as read
        public List<UserRec> Users = new List<UserRec>();
        public List<GameRec> Games = new List<GameRec>();
        readonly Dictionary<string, string> store = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly object gate = new object();
        HttpListener listener;
        Thread loop;
        static readonly bool verbose = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAMESERVER_VERBOSE"));
        public static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        // ------------------------------------------------------------ start / stop

        /// <summary>Starts a server with fresh state from start.json; port 0 picks a free port.</summary>
        public static Server Start(int port)
        {
            Server s = new Server();
            s.LoadStart(Path.Combine(AppContext.BaseDirectory, "start.json"));
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { l.Start(); }
                catch (HttpListenerException) { l.Close(); if (port != 0 || attempt > 5) throw; continue; }
                s.listener = l; s.BaseUrl = "http://127.0.0.1:" + p;
                break;
            }
            s.loop = new Thread(s.Loop) { IsBackground = true, Name = "GameServer" };
            s.loop.Start();
            return s;
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }

        static int FreePort()
        {
            TcpListener t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e) { Console.WriteLine("GameServer: " + e); try { ctx.Response.Abort(); } catch (Exception) { } }
            }
        }

        // ------------------------------------------------------------ routing

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest q = ctx.Request;
            string raw = Utf8(q.RawUrl ?? "/");
            int qm = raw.IndexOf('?');
            string path = Uri.UnescapeDataString(qm < 0 ? raw : raw.Substring(0, qm));
            string query = qm < 0 ? "" : raw.Substring(qm + 1);
            string body = "";
            if (q.HasEntityBody) using (StreamReader sr = new StreamReader(q.InputStream, Encoding.UTF8)) body = sr.ReadToEnd();
            if (verbose) Console.WriteLine(q.HttpMethod + " " + raw + (body.Length > 0 ? "  [" + body + "]" : ""));

            string lower = path.ToLowerInvariant();
            int asmx = lower.IndexOf(".asmx/");
            if (lower.EndsWith(".ashx"))
            {
                Req r = NewReq(path.Substring(path.LastIndexOf('/') + 1, path.Length - path.LastIndexOf('/') - 1 - 5), false);
                ParseQuery(query, r.Fields);
                ParseForm(body, r.Fields);
                Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(Ashx(r)));
            }
            else if (asmx >= 0)
            {
                Req r = NewReq(path.Substring(asmx + 6).Trim('/'), true);
                ParseForm(query, r.Fields);
                ParseForm(body, r.Fields);
                object v = Answer(r);
                Failure f = v as Failure;
                if (f != null) Send(ctx, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(f.Message));
                else Send(ctx, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string xmlns=\"http://tempuri.org/\">" + XmlEscape(Text(v)) + "</string>"));
            }
            else if (lower.EndsWith(".png"))
                Send(ctx, 200, "image/png", BlankPng);
            else if (lower == "/httpserver.json")
                Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes("{\"url\":\"" + BaseUrl + "/Api\"}"));
            else if (lower.StartsWith("/download/"))
            {
                string name = path.Substring("/download/".Length);
                string file = Path.Combine(AppContext.BaseDirectory, "download", name);
                if (!name.Contains("..") && File.Exists(file)) Send(ctx, 200, ContentType(file), File.ReadAllBytes(file));
                else Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found: " + name));
            }
            else
                Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
        }

        /// <summary>Raw UTF-8 bytes in the request line arrive as Latin-1 characters: read them as UTF-8.</summary>
        static string Utf8(string s)
        {
            if (!s.Any(c => c >= 0x80) || s.Any(c => c > 0xFF)) return s;
            try { return new UTF8Encoding(false, true).GetString(Encoding.Latin1.GetBytes(s)); } catch (ArgumentException) { return s; }
        }

        Req NewReq(string method, bool asmx) { return new Req { Method = method, Asmx = asmx, server = this }; }

        static void Send(HttpListenerContext ctx, int status, string type, byte[] bytes)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>download/ holds the department XML files and Version.txt (the .png paths are answered above).</summary>
        static string ContentType(string file)
        {
            return Path.GetExtension(file).Equals(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
        }

        /// <summary>The game does not url-encode ASHX values: split on '&amp;', a piece without '=' belongs to the value before.</summary>
        static void ParseQuery(string query, Dictionary<string, string> into)
        {
            string last = null;
            foreach (string piece in query.Split('&'))
            {
                int eq = piece.IndexOf('=');
                if (eq > 0) { last = Unescape(piece.Substring(0, eq)); into[last] = Unescape(piece.Substring(eq + 1)); }
                else if (last != null) into[last] += "&" + Unescape(piece);
            }
        }

        /// <summary>x-www-form-urlencoded ('+' is a space).</summary>
        static void ParseForm(string body, Dictionary<string, string> into)
        {
            if (string.IsNullOrEmpty(body)) return;
            foreach (string piece in body.Split('&'))
            {
                if (piece.Length == 0) continue;
                int eq = piece.IndexOf('=');
                string k = eq < 0 ? piece : piece.Substring(0, eq), v = eq < 0 ? "" : piece.Substring(eq + 1);
                into[Unescape(k.Replace('+', ' '))] = Unescape(v.Replace('+', ' '));
            }
        }

        static string Unescape(string s) { try { return Uri.UnescapeDataString(s); } catch (Exception) { return s; } }

        static string XmlEscape(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        // ------------------------------------------------------------ dispatch and envelope

        string Ashx(Req r)
        {
            object v = Answer(r);
            Failure f = v as Failure;
            if (f != null) return "{\"code\":\"1\",\"message\":" + JsonSerializer.Serialize(f.Message, JsonOut) + ",\"data\":\"\"}";
            string data = v is JsonNode ? ((JsonNode)v).ToJsonString(JsonOut) : JsonSerializer.Serialize(v == null ? "" : v.ToString(), JsonOut);
            return "{\"code\":\"0\",\"message\":\"执行成功\",\"data\":" + data + "}";
        }

        /// <summary>The value a method answers: its handler's, else the generic Set_/Get_ behaviour.</summary>
        public object Answer(Req r)
        {
            r.server = this;
            lock (gate)
            {
                MethodInfo m = Handler(r.Method);
                try
                {
                    if (m != null) return m.Invoke(this, new object[] { r });
                    if (r.Method.StartsWith("Set_", StringComparison.OrdinalIgnoreCase)) return GenericSet(r);
                    if (r.Method.StartsWith("Get_", StringComparison.OrdinalIgnoreCase)) return GenericGet(r);
                    return Fail("不支持的方法：" + r.Method);
                }
                catch (TargetInvocationException e) { Console.WriteLine("GameServer " + r.Method + ": " + e.InnerException); return Fail(r.Method + " 出错：" + e.InnerException.Message); }
            }
        }

        static readonly Dictionary<string, MethodInfo> handlers = new Dictionary<string, MethodInfo>();
        static MethodInfo Handler(string name)
        {
            lock (handlers)
            {
                MethodInfo m;
                if (handlers.TryGetValue(name, out m)) return m;
                m = typeof(Server).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Req) }, null);
                if (m != null && m.ReturnType != typeof(object)) m = null;
                handlers[name] = m;
                return m;
            }
        }

        public static Failure Fail(string message) { return new Failure { Message = message }; }

        /// <summary>A reply value as ASMX text.</summary>
        static string Text(object v)
        {
            if (v == null) return "";
            if (v is JsonValue && ((JsonValue)v).GetValueKind() == JsonValueKind.String) return ((JsonValue)v).GetValue<string>();
            if (v is JsonNode) return ((JsonNode)v).ToJsonString(JsonOut);
            return v.ToString();
        }

        static readonly HashSet<string> standardFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "gameuid", "useruid", "iyear", "token", "rand" };

        object GenericSet(Req r)
        {
            string value;
            if (r.Has("value")) value = r["value"];
            else
            {
                JsonObject o = new JsonObject();
                foreach (var kv in r.Fields) if (!standardFields.Contains(kv.Key)) o[kv.Key] = kv.Value;
                value = o.ToJsonString(JsonOut);
            }
            Write(r.GameUid, r.Year, r.Method.Substring(4), value);
            return "1";
        }

        object GenericGet(Req r)
        {
            return AsJson(Read(r.GameUid, r.Year, r.Method.Substring(4)) ?? "0");
        }

        /// <summary>Stored text as a reply value: JSON array/object text becomes a JsonNode, anything else stays a string.</summary>
        public static object AsJson(string text)
        {
            string t = (text ?? "").Trim();
            if (t.StartsWith("[") || t.StartsWith("{"))
                try { return JsonNode.Parse(t); } catch (JsonException) { }
            return text ?? "";
        }

        // ------------------------------------------------------------ store and start figures

        static string StoreKey(string gameuid, string year, string key) { return (gameuid ?? "") + "|" + (year ?? "") + "|" + key; }

        /// <summary>Keeps value under key for the game and year (year "" = for every year).</summary>
        public void Write(string gameuid, string year, string key, string value)
        {
            lock (gate) store[StoreKey(gameuid, year, key)] = value ?? "";
        }

        /// <summary>The value kept under key for the game: that year, else the latest earlier year, else the
        /// yearless one, else the start figure (start.json "values"), else null.</summary>
        public string Read(string gameuid, string year, string key)
        {
            lock (gate)
            {
                string v;
                int y;
                if (int.TryParse(year, out y))
                    for (; y >= 0; y--)
                        if (store.TryGetValue(StoreKey(gameuid, y.ToString(), key), out v)) return v;
                if (store.TryGetValue(StoreKey(gameuid, year, key), out v)) return v;
                if (store.TryGetValue(StoreKey(gameuid, "", key), out v)) return v;
                return StartFigure("values", key);
            }
        }

        /// <summary>The value kept under key for exactly that game and year ("" = the yearless one), else null.</summary>
        public string ReadExact(string gameuid, string year, string key)
        {
            lock (gate) { string v; return store.TryGetValue(StoreKey(gameuid, year, key), out v) ? v : null; }
        }

        /// <summary>Adds item to the comma-separated list kept under key for exactly that game and year.</summary>
        void Append(string gameuid, string year, string key, string item)
        {
            string old = ReadExact(gameuid, year, key);
            Write(gameuid, year, key, string.IsNullOrEmpty(old) ? item : old + "," + item);
        }

        /// <summary>Forgets everything kept for a game.</summary>
        public void ForgetGame(string gameuid)
        {
            lock (gate)
                foreach (string k in store.Keys.Where(k => k.StartsWith(gameuid + "|", StringComparison.OrdinalIgnoreCase)).ToList()) store.Remove(k);
        }

        /// <summary>The start.json node at the path, e.g. ("market", "bids", "P1") (names case-insensitive), else null.</summary>
        JsonNode StartNode(params string[] path)
        {
            JsonNode n = StartData;
            foreach (string name in path)
            {
                JsonObject o = n as JsonObject;
                n = o == null ? null : o.FirstOrDefault(kv => Same(kv.Key, name)).Value;
                if (n == null) return null;
            }
            return n;
        }

        /// <summary>The start figure at the path as text (see Str), else null.</summary>
        string StartFigure(params string[] path)
        {
            JsonNode n = StartNode(path);
            return n == null ? null : Str(n);
        }

        /// <summary>A JSON value as text: a string's own text, anything else its JSON.</summary>
        public static string Str(JsonNode n)
        {
            if (n == null) return "";
            if (n is JsonValue && ((JsonValue)n).GetValueKind() == JsonValueKind.String) return n.GetValue<string>();
            return n.ToJsonString(JsonOut);
        }

        public UserRec FindUser(string useruid) { return Users.FirstOrDefault(u => Same(u.useruid, useruid)); }

        public GameRec FindGame(string gameuid) { return Games.FirstOrDefault(g => Same(g.gameuid, gameuid)); }

        void LoadStart(string file)
        {
            StartData = File.Exists(file) ? (JsonNode.Parse(File.ReadAllText(file)) as JsonObject ?? new JsonObject()) : new JsonObject();
            foreach (JsonNode u in Rows(StartData["users"]))
                Users.Add(new UserRec
                {
                    useruid = Str(u["useruid"]), username = Str(u["username"]), phone = Str(u["phone"]), teamname = Str(u["teamname"]), role = Str(u["role"])
                });
            foreach (JsonNode g in Rows(StartData["games"]))
            {
                GameRec rec = new GameRec
                {
                    gameuid = Str(g["gameuid"]), useruid = Str(g["useruid"]), compuid = Str(g["compuid"]), company = Str(g["company"]),
                    teamname = Str(g["teamname"]), role = Str(g["role"])
                };
                int y;
                if (int.TryParse(Str(g["iyear"]), out y)) rec.iyear = y;
                Games.Add(rec);
                foreach (var kv in (g["values"] as JsonObject) ?? new JsonObject()) Write(rec.gameuid, "", kv.Key, Str(kv.Value));
            }
        }

        // ------------------------------------------------------------ helpers of the handler files

        /// <summary>The rows of a JSON array (none when it is missing or not an array).</summary>
        static JsonArray Rows(JsonNode n) { return (n as JsonArray) ?? new JsonArray(); }

        /// <summary>A list reply: the rows, or "" when there are none (the game tests the data for "").</summary>
        static object RowsOrEmpty(JsonArray rows) { return rows.Count > 0 ? (object)rows : ""; }

        static bool Same(string a, string b) { return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase); }

        /// <summary>A number the game sent or the store keeps ("1,000", "\"5\"" accepted).</summary>
        static bool TryNum(string s, out decimal d)
        {
            return decimal.TryParse((s ?? "").Replace(",", "").Trim().Trim('"'), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        static decimal Num(string s) { decimal d; return TryNum(s, out d) ? d : 0; }

        static string Fmt(decimal d) { return d.ToString("0.##", CultureInfo.InvariantCulture); }

        // ------------------------------------------------------------ blank PNG

        /// <summary>An 8x8 white RGB PNG, built here.</summary>
        public static readonly byte[] BlankPng = MakePng(8, 8);

        static byte[] MakePng(int w, int h)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 2;                                   // 8 bits, RGB
            Chunk(png, "IHDR", ihdr);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                for (int y = 0; y < h; y++)
                {
                    zs.WriteByte(0);                                    // filter: none
                    for (int x = 0; x < w * 3; x++) zs.WriteByte(255);
                }
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4]; BigEndian(len, 0, data.Length);
            byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            byte[] crc = new byte[4]; BigEndian(crc, 0, (int)Crc32(td));
            s.Write(len, 0, 4); s.Write(td, 0, td.Length); s.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}
