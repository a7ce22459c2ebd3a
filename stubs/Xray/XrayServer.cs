// Stands in for the Jira server with the Xray test-management plug-in that XRAYRestApi,
// XRAYReader, XRAYLogger and XRAYJiraTicket reach over HTTP. A loopback HTTP server on a free port
// answering the endpoints that code calls, from the accounts, issues and test runs the test hands
// it; posted results and linked defects change those runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Stubs.Xray
{
    public sealed class XrayServer : IDisposable
    {
        // Xray's Test Execution Status field, as the client names it: the execution's number of
        // tests and a count per run status, worked out from the runs.
        private const string ExecutionStatusField = "customfield_13432";

        private readonly HttpListener listener = new HttpListener();

        /// <summary>The address to set as the client's Server; it ends in a slash.</summary>
        public string Url { get; private set; }

        /// <summary>Accounts that may sign in with Basic authentication: user name to password.</summary>
        public Dictionary<string, string> Accounts = new Dictionary<string, string>();

        /// <summary>Issues by key, each as Jira gives it: { "key": ..., "fields": { ... } }. A test
        /// execution has the issue type named "Test Execution".</summary>
        public Dictionary<string, JObject> Issues = new Dictionary<string, JObject>();

        /// <summary>Test runs: { "id", "testExecKey", "testKey", "status", "comment", "defects": [keys], "steps": [...] }.</summary>
        public List<JObject> Runs = new List<JObject>();

        public XrayServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            JToken body;
            lock (listener)
            {
                try
                {
                    string user = SignedIn(request.Headers["Authorization"]);
                    // The client joins some paths to Server with a slash of their own: "//rest/..." is "/rest/...".
                    string path = Regex.Replace(request.Url.AbsolutePath, "/+", "/");
                    body = user == null ? Error(401, "Not signed in", out status)
                        : Handle(request.HttpMethod + " " + path, request.QueryString, new StreamReader(request.InputStream).ReadToEnd(), user, out status);
                }
                catch (Exception e)
                {
                    body = Error(500, e.Message, out status);
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The user a Basic authorization header signs in, null when it names no account with that password.</summary>
        private string SignedIn(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic "))
                return null;
            string[] login = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
            string password;
            return login.Length == 2 && Accounts.TryGetValue(login[0], out password) && password == login[1] ? login[0] : null;
        }

        private JToken Handle(string call, System.Collections.Specialized.NameValueCollection query, string posted, string user, out int status)
        {
            status = 200;
            Match m;
            if (call == "GET /rest/api/2/myself")
                return new JObject { ["name"] = user, ["displayName"] = user };
            if (call == "GET /rest/api/2/search")
                return Search(query["jql"], int.Parse(query["maxResults"] ?? "50"), query["fields"]);
            if ((m = Regex.Match(call, "^GET /rest/api/(2|latest)/issue/([^/]+)$")).Success)
                return Issues.ContainsKey(m.Groups[2].Value) ? View(Issues[m.Groups[2].Value], query["fields"]) : Error(404, "Issue does not exist", out status);
            if ((m = Regex.Match(call, "^GET /rest/raven/1.0/api/testexec/([^/]+)/test$")).Success)
            {
                if (!Issues.ContainsKey(m.Groups[1].Value))
                    return Error(404, "Test execution does not exist", out status);
                int limit = int.Parse(query["limit"]);
                return new JArray(RunsOf(m.Groups[1].Value).Skip((int.Parse(query["page"]) - 1) * limit).Take(limit)
                    .Select(r => new JObject { ["id"] = r["id"], ["key"] = r["testKey"], ["status"] = r["status"] }));
            }
            if (call == "GET /rest/raven/1.0/api/testrun")
            {
                JObject run = RunsOf(query["testExecIssueKey"]).FirstOrDefault(r => (string)r["testKey"] == query["testIssueKey"]);
                return run == null ? Error(404, "Test run does not exist", out status) : ViewRun(run);
            }
            if ((m = Regex.Match(call, "^POST /rest/raven/1.0/api/testrun/([0-9]+)/defect$")).Success)
            {
                JObject run = Runs.FirstOrDefault(r => (string)r["id"] == m.Groups[1].Value);
                if (run == null)
                    return Error(404, "Test run does not exist", out status);
                LinkDefects(run, JArray.Parse(posted));
                return ViewRun(run)["defects"];
            }
            if (call == "POST /rest/raven/2.0/api/import/execution")
                return Import(JObject.Parse(posted), out status);
            return Error(404, "No such resource: " + call, out status);
        }

        /// <summary>JQL of "field = value" clauses joined by AND; "project" is the key's prefix.</summary>
        private JObject Search(string jql, int maxResults, string fields)
        {
            string[] clauses = Regex.Split(jql, @"\s+AND\s+", RegexOptions.IgnoreCase);
            IEnumerable<JObject> found = Issues.Values.Where(issue => clauses.All(clause =>
            {
                Match m = Regex.Match(clause, "^\\s*\"?([^\"=]+?)\"?\\s*=\\s*\"?([^\"]*)\"?\\s*$");
                return m.Groups[1].Value == "project" ? ((string)issue["key"]).StartsWith(m.Groups[2].Value + "-")
                    : Holds(issue["fields"][m.Groups[1].Value], m.Groups[2].Value);
            }));
            return new JObject { ["issues"] = new JArray(found.Take(maxResults).Select(issue => View(issue, fields))) };
        }

        /// <summary>A field holds a value when it is that value, an object with that id, key or
        /// name, or a list with such an item.</summary>
        private static bool Holds(JToken field, string value)
        {
            if (field is JArray)
                return field.Any(item => Holds(item, value));
            if (field is JObject)
                return new[] { "id", "key", "name" }.Any(name => (string)field[name] == value);
            return field != null && (string)field == value;
        }

        /// <summary>The issue with only the asked fields (all without a list).</summary>
        private JObject View(JObject issue, string fields)
        {
            string key = (string)issue["key"];
            JObject all = (JObject)issue["fields"].DeepClone();
            if ((string)all.SelectToken("issuetype.name") == "Test Execution")
            {
                List<JObject> runs = RunsOf(key).ToList();
                all[ExecutionStatusField] = new JObject
                {
                    ["count"] = runs.Count,
                    ["statuses"] = new JArray(runs.GroupBy(r => (string)r["status"]).Select(g => new JObject { ["name"] = g.Key, ["statusCount"] = g.Count() }))
                };
            }
            if (fields != null)
                all = new JObject(all.Properties().Where(p => fields.Split(',').Contains(p.Name)));
            return new JObject { ["key"] = key, ["fields"] = all };
        }

        /// <summary>A run with each linked defect as its key and summary.</summary>
        private JObject ViewRun(JObject run)
        {
            JObject view = (JObject)run.DeepClone();
            view["defects"] = new JArray((run["defects"] ?? new JArray()).Select(key => new JObject
            {
                ["key"] = key,
                ["summary"] = Issues.ContainsKey((string)key) ? Issues[(string)key].SelectToken("fields.summary") : null
            }));
            return view;
        }

        private IEnumerable<JObject> RunsOf(string testExecKey)
        {
            return Runs.Where(r => (string)r["testExecKey"] == testExecKey).OrderBy(r => (int)r["id"]);
        }

        private static void LinkDefects(JObject run, JToken keys)
        {
            JArray defects = (JArray)(run["defects"] ?? (run["defects"] = new JArray()));
            foreach (JToken key in keys ?? new JArray())
                if (!defects.Any(d => (string)d == (string)key))
                    defects.Add(key);
        }

        /// <summary>Xray's JSON result import: each test's run in the execution gets the posted
        /// status, comment and defects; a test without a run there gets a new one.</summary>
        private JToken Import(JObject import, out int status)
        {
            string execution = (string)import["testExecutionKey"];
            if (execution == null || !Issues.ContainsKey(execution))
                return Error(400, "Test execution does not exist: " + execution, out status);
            JToken unknown = import["tests"].FirstOrDefault(t => !Issues.ContainsKey((string)t["testKey"]));
            if (unknown != null)
                return Error(400, "Test does not exist: " + unknown["testKey"], out status);
            foreach (JToken test in import["tests"])
            {
                JObject run = RunsOf(execution).FirstOrDefault(r => (string)r["testKey"] == (string)test["testKey"]);
                if (run == null)
                {
                    run = new JObject { ["id"] = Runs.Select(r => (int)r["id"]).DefaultIfEmpty(0).Max() + 1, ["testExecKey"] = execution, ["testKey"] = test["testKey"] };
                    Runs.Add(run);
                }
                run["status"] = test["status"];
                if (test["comment"] != null)
                    run["comment"] = test["comment"];
                LinkDefects(run, test["defects"]);
            }
            status = 200;
            return new JObject { ["testExecIssue"] = new JObject { ["key"] = execution } };
        }

        private static JObject Error(int code, string message, out int status)
        {
            status = code;
            return new JObject { ["errorMessages"] = new JArray(message) };
        }
    }
}
