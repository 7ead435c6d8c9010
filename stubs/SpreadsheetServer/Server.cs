// Stand-in for the spreadsheet web service that Acme.Spreadsheets.Spreadsheet posts to: a small
// HTTP service on 127.0.0.1 that keeps its tables in memory and answers in the reply formats that
// Spreadsheet unpacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace SpreadsheetServer
{
    /// <summary>
    /// Tables by name: headers, then rows of values by header.
    /// </summary>
    public class Server
    {
        private readonly string _ssid;
        private readonly string _password;
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Table> _tables = new Dictionary<string, Table>();

        public Server(int port, string ssid, string password)
        {
            _ssid = ssid;
            _password = password;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: SpreadsheetServer PORT SSID PASSWORD");
                return;
            }
            var server = new Server(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine("Spreadsheet service on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves on a background thread, one request at a time.
        /// </summary>
        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = _listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    Serve(context);
                }
            }) {IsBackground = true}.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : string.Empty);
            int status = 200;
            string reply;
            try
            {
                reply = Answer(form);
            }
            catch (ReplyException e)
            {
                status = e.Status;
                reply = "ERROR: " + e.Message;
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private string Answer(Dictionary<string, string> form)
        {
            if (Value(form, "ssid") != _ssid || Value(form, "pass") != _password)
            {
                throw new ReplyException(403, "wrong spreadsheet or password");
            }
            string action = Value(form, "action");
            if (action == "getAllTables")
            {
                return "TBLS_DATA:" + string.Concat(_tables.Select(t => "TYPE_" + t.Key + "_ENDTYPE\n" + Json(t.Value.Rows)));
            }
            string type = Value(form, "type");
            if (action == "createObject" && form.ContainsKey("num"))
            {
                int count = int.Parse(form["num"]);
                _tables[type] = new Table {Headers = Enumerable.Range(0, count).Select(i => Value(form, "field" + i)).ToList()};
                return "OK: table " + type + " made";
            }
            if (!_tables.TryGetValue(type, out var table))
            {
                throw new ReplyException(404, "no table " + type);
            }
            switch (action)
            {
                case "createObject":
                    table.Rows.Add(table.Headers.ToDictionary(h => h, h => form.TryGetValue(h, out var v) ? v : string.Empty));
                    return "OK: row added to " + type;
                case "getTable":
                    return "TBL_DATA:" + type + "_ENDTYPE\n" + Json(table.Rows);
                case "GetTableMapped":
                    var mapped = new Dictionary<string, Dictionary<string, string>>();
                    foreach (var row in table.Rows)
                    {
                        mapped[row[table.Headers[0]]] = row;
                    }
                    return "TBL_DATA:" + type + "_ENDTYPE\n" + Json(mapped);
                case "GetObjects":
                    return "OBJ_DATA:" + type + "_ENDTYPE\n" + Json(Matching(table, Value(form, "search"), form));
                case "updateObjects":
                    var found = Matching(table, Value(form, "searchField"), new Dictionary<string, string> {{Value(form, "searchField"), Value(form, "searchValue")}});
                    string field = Value(form, "updtField");
                    if (!table.Headers.Contains(field))
                    {
                        throw new ReplyException(400, "no field " + field);
                    }
                    found.ForEach(row => row[field] = Value(form, "updtValue"));
                    return "OK: " + found.Count + " updated";
                case "deleteObjects":
                    var gone = Matching(table, Value(form, "search"), form);
                    table.Rows.RemoveAll(gone.Contains);
                    return "OK: " + gone.Count + " deleted";
                default:
                    throw new ReplyException(400, "unknown action " + action);
            }
        }

        /// <summary>
        /// The rows whose searched field holds the value that the form gives under that field's name.
        /// </summary>
        private static List<Dictionary<string, string>> Matching(Table table, string field, Dictionary<string, string> form)
        {
            if (!table.Headers.Contains(field))
            {
                throw new ReplyException(400, "no field " + field);
            }
            string value = Value(form, field);
            return table.Rows.Where(r => r[field] == value).ToList();
        }

        private static string Value(Dictionary<string, string> form, string key)
        {
            return form.TryGetValue(key, out var value) ? value : string.Empty;
        }

        private static string Json(object value)
        {
            return JsonSerializer.Serialize(value, new JsonSerializerOptions {Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping});
        }

        private class Table
        {
            public List<string> Headers = new List<string>();
            public readonly List<Dictionary<string, string>> Rows = new List<Dictionary<string, string>>();
        }

        private class ReplyException : Exception
        {
            public ReplyException(int status, string message) : base(message)
            {
                Status = status;
            }

            public int Status { get; }
        }
    }
}
