// Stand-in for the game's server: serves data/ over HTTP and answers the client's TCP messages from a reply file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// HTTP on 127.0.0.1:18080 serves the files under dataDir (GET path = file under dataDir,
    /// body "404 Not Found" when missing). TCP on 127.0.0.1:18081 takes the client's messages
    /// (JSON texts ending in "\r"), ignores the "/mm" heartbeat, prints and records each message,
    /// and answers it with the reply lines that the reply file lists for its "Type", in order,
    /// each followed by "\r". See ReplyFile for the file's format.
    /// </summary>
    public sealed class GameServerStandIn : IDisposable
    {
        const string NotFound = "404 Not Found";

        readonly string dataDir;
        readonly string replyFile;
        const int httpPort = 18080, tcpPort = 18081;

        HttpListener http;
        TcpListener tcp;
        readonly List<TcpClient> clients = new List<TcpClient>();
        Dictionary<string, List<string>> replies;
        volatile bool stopped;

        /// <summary>Every message text the client sent, in arrival order (heartbeats left out). Lock it to read while running.</summary>
        public List<string> Received { get; } = new List<string>();

        public GameServerStandIn(string dataDir, string replyFile)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            this.replyFile = replyFile;
        }

        public void Start()
        {
            replies = ReplyFile.Load(replyFile);

            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Start();
            StartThread(HttpLoop);

            tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            tcp.Start();
            StartThread(AcceptLoop);

            Console.WriteLine("GameServer: HTTP http://127.0.0.1:" + httpPort + "/ serves " + dataDir);
            Console.WriteLine("GameServer: TCP 127.0.0.1:" + tcpPort + " answers from " + replyFile);
        }

        public void Dispose()
        {
            stopped = true;
            try { http?.Close(); } catch (Exception) { }
            try { tcp?.Stop(); } catch (Exception) { }
            lock (clients)
            {
                foreach (TcpClient c in clients)
                {
                    try { c.Close(); } catch (Exception) { }
                }
                clients.Clear();
            }
        }

        static void StartThread(ThreadStart run)
        {
            Thread t = new Thread(run);
            t.IsBackground = true;
            t.Start();
        }

        // ---------------- HTTP ----------------

        void HttpLoop()
        {
            while (!stopped)
            {
                HttpListenerContext ctx;
                try { ctx = http.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string rel = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                string path = Path.GetFullPath(Path.Combine(dataDir, rel));
                byte[] body;
                if (File.Exists(path))
                {
                    body = File.ReadAllBytes(path);
                    ctx.Response.StatusCode = 200;
                }
                else
                {
                    body = Encoding.UTF8.GetBytes(NotFound);
                    ctx.Response.StatusCode = 404;
                }
                Console.WriteLine("GameServer: GET /" + rel + " " + ctx.Response.StatusCode);
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer: HTTP error " + e.Message);
            }
        }

        // ---------------- TCP ----------------

        void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = tcp.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients)
                {
                    clients.Add(client);
                }
                Console.WriteLine("GameServer: client connected");
                StartThread(() => ClientLoop(client));
            }
        }

        void ClientLoop(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            Decoder decoder = Encoding.UTF8.GetDecoder();
            byte[] buffer = new byte[4096];
            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
            StringBuilder pending = new StringBuilder();
            try
            {
                while (!stopped)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                        break;
                    int c = decoder.GetChars(buffer, 0, n, chars, 0);
                    pending.Append(chars, 0, c);
                    string all = pending.ToString();
                    int end;
                    while ((end = all.IndexOf('\r')) >= 0)
                    {
                        string message = all.Substring(0, end).Trim();
                        all = all.Substring(end + 1);
                        if (message.Length > 0 && message != "/mm")
                            Answer(stream, message);
                    }
                    pending.Clear();
                    pending.Append(all);
                }
            }
            catch (Exception e)
            {
                if (!stopped)
                    Console.WriteLine("GameServer: connection error " + e.Message);
            }
            lock (clients)
            {
                clients.Remove(client);
            }
            client.Close();
            Console.WriteLine("GameServer: client disconnected");
        }

        void Answer(NetworkStream stream, string message)
        {
            Console.WriteLine("GameServer: <- " + message);
            lock (Received)
            {
                Received.Add(message);
            }

            JsonElement root;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(message))
                    root = doc.RootElement.Clone();
            }
            catch (JsonException)
            {
                Console.WriteLine("GameServer: not JSON, no answer");
                return;
            }
            if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("Type", out JsonElement type))
                return;

            string key = type.ValueKind == JsonValueKind.String ? type.GetString() : type.GetRawText();
            if (!replies.TryGetValue(key, out List<string> lines))
                return;

            foreach (string line in lines)
            {
                string reply = Fill(line, root);
                Console.WriteLine("GameServer: -> " + reply);
                byte[] bytes = Encoding.UTF8.GetBytes(reply + "\r");
                lock (stream)
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        static readonly Regex FieldRef = new Regex(@"\$([A-Za-z_][A-Za-z0-9_]*)");

        /// <summary>Replaces each $Name by the raw JSON of that field of the client's message (null when absent).</summary>
        static string Fill(string line, JsonElement message)
        {
            return FieldRef.Replace(line, m =>
                message.TryGetProperty(m.Groups[1].Value, out JsonElement v) ? v.GetRawText() : "null");
        }
    }
}
