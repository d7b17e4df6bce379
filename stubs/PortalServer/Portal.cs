// Stand-in for the portal's web API, its sign-in service, its billing and its image host: an HttpListener
// on loopback that answers from data.json and serves the images beside it. Billing answers unpaid for
// every item but those that a test's own call to MarkPaid marks paid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace PortalServer
{
    public class Portal
    {
        private static readonly string folder = AppContext.BaseDirectory;
        private static readonly JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "data.json")));
        private static readonly HashSet<string> paid = new HashSet<string>();
        private readonly HttpListener listener = new HttpListener();

        public static void Main(string[] args)
        {
            new Portal(int.Parse(args[0]));
            Console.WriteLine("listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public Portal(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void MarkPaid(string no)
        {
            lock (paid) paid.Add(no);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body;
                try
                {
                    body = Answer(context.Request);
                }
                catch (Exception)
                {
                    body = Reply(404, "msg", "not found");
                }
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Lists are at /v1/operate/get{Name}List, the member's own at /{tenant}/{user}/v1/m/..., images by file name.
        /// </summary>
        private static byte[] Answer(HttpListenerRequest request)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            string action = path[path.Length - 1];
            NameValueCollection query = request.QueryString;
            if (action.EndsWith(".png")) return File.ReadAllBytes(Path.Combine(folder, action));
            JsonArray users = data["users"].AsArray();
            JsonNode user = users.FirstOrDefault(u => (string)u["tenant"] == path[0] && (string)u["user"] == path[1]);
            if (path.Length == 5 && user == null) return Reply(401, "msg", "not a member");
            switch (action)
            {
                case "login":
                    NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                    user = users.FirstOrDefault(u => (string)u["account"] == form["account"] && (string)u["password"] == form["password"]);
                    if (user == null) return Reply(401, "msg", "wrong account or password");
                    return Reply(200, "data", new JsonObject { ["tenant"] = (string)user["tenant"], ["user"] = (string)user["user"] });
                case "getPersonalInfo":
                    return Reply(200, "data", new JsonObject { ["nickname"] = (string)user["nickname"] });
                case "getFollowedList":
                    return Page(user["followed"], query);
                case "doPayForVisit":
                    lock (paid) return paid.Contains(query["liveNo"]) ? Reply(200, "data", null) : Reply(402, "msg", "unpaid");
                case "getSpecialDetails":
                    return Page(data["special"].AsArray().First(t => (string)t["no"] == query["specialNo"])["items"], query);
                default:
                    return Page(data[action.Substring(3, action.Length - 7).ToLowerInvariant()], query);
            }
        }

        private static byte[] Page(JsonNode list, NameValueCollection query)
        {
            int size = int.Parse(query["pageSize"]);
            IEnumerable<JsonNode> page = list.AsArray().Skip((int.Parse(query["pageNum"]) - 1) * size).Take(size);
            return Reply(200, "data", new JsonArray(page.Select(item => item.DeepClone()).ToArray()));
        }

        private static byte[] Reply(int code, string key, JsonNode value)
        {
            return Encoding.UTF8.GetBytes(new JsonObject { ["code"] = code, [key] = value }.ToJsonString());
        }
    }
}
