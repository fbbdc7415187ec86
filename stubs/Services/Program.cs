// Stand-in for the hosts that cannot be had here: the medical-insurance centre (/center, Center.cs), the hospital's
// insurance platform service "insu" (/insu, Insu.cs) and the HIS service (/his, His.cs). One HttpListener on
// 127.0.0.1, one request at a time, always HTTP 200 with a JSON object. State in SQLite, fresh from the seed on
// every start: the main file holds the HIS and centre tables; MedInsu_Tables.sql (shipped with the main code) is
// loaded into a second file ATTACHed as MedInsu_Tables, so the client's SQL runs as written.
// Run: dotnet Services.dll [port, default 18086] [db file, default $SERVICES_DB or services.db beside the program]
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// Contract with Center.cs: Center.Init() once after the db is open and seeded; Center.Handle(JObject) gives the
// reply; a reply {"$raw": base64} (9102) is sent as the raw bytes.
static class Db
{
    public static SqliteConnection Conn;
}

static class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 18086;
        // Listen first: a second start on a busy port fails here, before it touches the running one's db.
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string dir = AppContext.BaseDirectory;
        string file = Path.GetFullPath(args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("SERVICES_DB") ?? Path.Combine(dir, "services.db"));
        string medFile = Path.ChangeExtension(file, ".MedInsu_Tables.db");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        foreach (var f in new[] { file, medFile }) if (File.Exists(f)) File.Delete(f);
        // SQLite has no fixed-point type: DECIMAL columns become REAL so 100.00 stays a float (NUMERIC affinity
        // would store it as the integer 100 and mix types within a column).
        string schema = Regex.Replace(File.ReadAllText(Path.Combine(dir, "MedInsu_Tables.sql")), @"DECIMAL\(\d+,\d+\)", "REAL");
        using (var med = new SqliteConnection("Data Source=" + medFile + ";Pooling=False"))
        {
            med.Open();
            using var cmd = med.CreateCommand();
            cmd.CommandText = schema;
            cmd.ExecuteNonQuery();
        }
        Db.Conn = new SqliteConnection("Data Source=" + file + ";Pooling=False");
        Db.Conn.Open();
        Exec("ATTACH DATABASE @f AS MedInsu_Tables", new JObject { ["f"] = medFile });
        Exec(File.ReadAllText(Path.Combine(dir, "Seed.sql")));
        // the seeded interfaces name this program's own centre, on the port it was started with
        Exec("UPDATE MedInsu_Tables.Interface SET CenterURL = @u", new JObject { ["u"] = "http://127.0.0.1:" + port + "/center" });
        Center.Init();

        Console.WriteLine("stand-in services on http://127.0.0.1:" + port + "/ (center, insu, his), db " + file);
        while (true)
        {
            var ctx = listener.GetContext();
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = ctx.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            JObject reply;
            try
            {
                var req = JObject.Load(new JsonTextReader(new StringReader(body)) { DateParseHandling = DateParseHandling.None });
                reply = path == "center" ? Center.Handle(req)
                      : path == "insu" ? Insu.Handle(req)
                      : path == "his" ? His.Handle(req)
                      : new JObject { ["errorCode"] = -1, ["errorMessage"] = "未知的服务路径：" + path };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                reply = path == "center" ? new JObject { ["infcode"] = -1, ["err_msg"] = ex.Message, ["output"] = new JObject() }
                                         : new JObject { ["errorCode"] = -1, ["errorMessage"] = ex.Message };
            }
            bool raw = reply["$raw"] != null;
            byte[] bytes = raw ? Convert.FromBase64String((string)reply["$raw"]) : Encoding.UTF8.GetBytes(reply.ToString());
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = raw ? "application/octet-stream" : "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static SqliteCommand Command(string sql, JObject ps)
    {
        var cmd = Db.Conn.CreateCommand();
        cmd.CommandText = sql;
        foreach (var p in ps ?? new JObject())
            cmd.Parameters.AddWithValue("@" + p.Key, p.Value is JValue v ? v.Type == JTokenType.Boolean ? ((bool)v ? 1 : 0) : v.Value ?? DBNull.Value
                                                                        : p.Value.ToString(Formatting.None));
        return cmd;
    }

    /// <summary>Runs one or more statements with @name parameters taken from ps; gives the rows changed.</summary>
    public static int Exec(string sql, JObject ps = null)
    {
        using var cmd = Command(sql, ps);
        return cmd.ExecuteNonQuery();
    }

    /// <summary>Rows as JSON objects: text as strings, integers as integers, reals as decimals (4 places), null as null.</summary>
    public static JArray Rows(string sql, JObject ps = null)
    {
        var rows = new JArray();
        using var cmd = Command(sql, ps);
        using var r = cmd.ExecuteReader();
        while (r.Read())
        {
            var row = new JObject();
            for (int i = 0; i < r.FieldCount; i++)
                row[r.GetName(i)] = r.IsDBNull(i) ? JValue.CreateNull() : r.GetValue(i) is double d ? new JValue(Math.Round((decimal)d, 4)) : new JValue(r.GetValue(i));
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>Inserts the values whose keys name a column of table (any case); other keys are left out, and so are
    /// empty values of number columns, which then take their default.</summary>
    public static void Insert(string table, JObject values)
    {
        var parts = table.Split('.');
        var cols = Rows("SELECT name, type FROM pragma_table_info(@t, @s)", new JObject { ["t"] = parts.Last(), ["s"] = parts.Length > 1 ? parts[0] : "main" });
        var ps = new JObject();
        foreach (var p in values.Properties())
        {
            var col = cols.FirstOrDefault(c => string.Equals((string)c["name"], p.Name, StringComparison.OrdinalIgnoreCase));
            bool empty = p.Value.Type == JTokenType.Null || p.Value.Type == JTokenType.String && (string)p.Value == "" && !((string)col?["type"] ?? "").Contains("CHAR");
            if (col != null && ps[(string)col["name"]] == null && !empty) ps[(string)col["name"]] = p.Value;
        }
        var names = ps.Properties().Select(p => p.Name).ToList();
        Exec("INSERT INTO " + table + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", names.Select(n => "@" + n)) + ")", ps);
    }

    public static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
}
