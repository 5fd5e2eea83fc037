// Stand-in for the game's server and for the messaging app's ("Lanmeza") HTTP API: one HTTP program on 127.0.0.1.
// Start: Servers <port> [security key]. URLs:
//   POST http://127.0.0.1:<port>/                          the game server (a WWW form with cmd_id);
//                                                         ServerConfiguration.RequestURL = "http://127.0.0.1:<port>"
//   GET  http://127.0.0.1:<port>/bin/static.json?...       the static data file, verbatim
//   POST http://127.0.0.1:<port>/lanmeza/get_profile       and get_contacts, send_message, on_active_user (JSON bodies)
//   GET  http://127.0.0.1:<port>/lanmeza/photo_download?object_id=..&filetype=jpg
//                                                         LanmezaConfiguration.RequestURL = ShareURL = "http://127.0.0.1:<port>/lanmeza/"
// The security keys accepted are every _serverConfiguration.SecurityKey in BuildEnvironment.json beside the program,
// and the second argument; with none, any key. State lives in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Servers
{
    static class Program
    {
        static readonly object Gate = new object();
        static byte[] _staticFile;
        static GameServer _game;
        static Lanmeza _lanmeza;

        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: Servers <port> [security key]");
                return 2;
            }

            string staticPath = Path.Combine(AppContext.BaseDirectory, "static_data.json");
            _staticFile = File.Exists(staticPath) ? File.ReadAllBytes(staticPath) : null;
            JObject staticData = _staticFile == null ? new JObject() : JObject.Parse(File.ReadAllText(staticPath));

            var keys = new List<string>();
            string environmentPath = Path.Combine(AppContext.BaseDirectory, "BuildEnvironment.json");
            if (File.Exists(environmentPath))
            {
                foreach (JToken key in JToken.Parse(File.ReadAllText(environmentPath)).SelectTokens("$.._serverConfiguration.SecurityKey"))
                    keys.Add((string)key);
            }
            if (args.Length > 1) keys.Add(args[1]);

            _game = new GameServer(staticData, keys);
            _lanmeza = new Lanmeza(_game);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Servers on http://127.0.0.1:{0}/ (static data: {1}; security keys: {2})",
                port, _staticFile == null ? "none" : "static_data.json", keys.Count == 0 ? "any" : keys.Count.ToString());

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        static void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            (int status, string type, byte[] data) reply = (404, "text/plain", new byte[0]);
            string what = path;
            try
            {
                lock (Gate)
                {
                    if (request.HttpMethod == "GET" && path == "/bin/static.json" && _staticFile != null)
                    {
                        reply = (200, "application/json", _staticFile);
                    }
                    else if (request.HttpMethod == "POST" && path == "/")
                    {
                        Dictionary<string, string> form = ParseForm(body);
                        what = form.TryGetValue("cmd_id", out string cmd) ? cmd : "(no cmd_id)";
                        reply = (200, "application/json", Encoding.UTF8.GetBytes(_game.Handle(form)));
                    }
                    else if (path.StartsWith("/lanmeza/"))
                    {
                        reply = _lanmeza.Handle(request.HttpMethod, path.Substring("/lanmeza/".Length), request.QueryString, body);
                    }
                }
            }
            catch (Exception e)
            {
                reply = (500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                Console.WriteLine(e);
            }

            string shown = reply.type == "application/json" && reply.data.Length < 400 ? Encoding.UTF8.GetString(reply.data) : reply.data.Length + " bytes";
            Console.WriteLine("{0} {1} -> {2} {3}", request.HttpMethod, what, reply.status, shown);
            context.Response.StatusCode = reply.status;
            context.Response.ContentType = reply.type;
            context.Response.ContentLength64 = reply.data.Length;
            context.Response.OutputStream.Write(reply.data, 0, reply.data.Length);
            context.Response.Close();
        }

        static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals));
                form[name] = equals < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(equals + 1));
            }
            return form;
        }
    }
}
