// The stand-in for the platform's servers (B bootstrap, Z lobby/login, W room/game, F family) and web
// service: listeners on 127.0.0.1 that answer as the script says and log what they receive. It holds no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace StandIn
{
    /// <summary>
    /// One message a server received: a TCP message (Kind B, Z, W or F) or a web request (Kind "web").
    /// </summary>
    public class Received
    {
        public string Kind;
        public int Main;
        public int Assistant;
        public int Handle;
        public byte[] Body;
        public string Path;                 // web: the path without the leading '/'
        public string Query;                // web: the query string without '?'
        public Dictionary<string, string> Params = new Dictionary<string, string>();
        public string Rule;                 // the rule that answered, or null

        public object Parse(string structName)
        {
            return DataParse.BytesToStruct(Body, Values.FindStruct(structName));
        }

        public T Parse<T>()
        {
            return DataParse.BytesToStruct<T>(Body);
        }

        public override string ToString()
        {
            string what = Kind == "web" ? "web /" + Path + (Query.Length > 0 ? "?" + Query : "") : Kind + " " + Main + " " + Assistant + " handle " + Handle + " body " + Body.Length;
            return what + (Rule != null ? " -> " + Rule : " (no rule)");
        }
    }

    public class StandInServer : IDisposable
    {
        private const int MaxFrame = 1 << 20;

        // The same key as the client's NetSocket.cs CryPass.
        private static readonly byte[] CryptKey = Encoding.UTF8.GetBytes("CRYPT_PASSWORD_PLACEHOLDER");

        private readonly Script script;
        private readonly string folder;
        private readonly bool anyPort;
        private readonly Dictionary<string, TcpListener> listeners = new Dictionary<string, TcpListener>(StringComparer.OrdinalIgnoreCase);
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly List<Received> received = new List<Received>();
        private volatile bool running;

        /// <summary>
        /// Log lines: the ports, each received message with the rule that answered, connections and errors.
        /// </summary>
        public event Action<string> Log;

        /// <summary>
        /// scriptText: the rules (grammar in Script.cs); folder: where "file" replies are looked up;
        /// anyPort: bind every listener to a free port instead of the script's ports.
        /// </summary>
        public StandInServer(string scriptText, string folder = null, bool anyPort = false)
        {
            script = Script.Parse(scriptText);
            this.folder = folder ?? Directory.GetCurrentDirectory();
            this.anyPort = anyPort;
        }

        public static StandInServer FromFile(string path, bool anyPort = false)
        {
            return new StandInServer(Read(path), System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)), anyPort);
        }

        /// <summary>A script's text with each "include <file>" line replaced by that file's text.</summary>
        private static string Read(string path)
        {
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            return string.Join("\n", File.ReadAllLines(path).Select(line => line.StartsWith("include ")
                ? Read(System.IO.Path.Combine(folder, line.Substring(8).Trim())) : line));
        }

        public void Start()
        {
            running = true;
            foreach (KeyValuePair<string, int> pair in script.Ports)
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, anyPort ? 0 : pair.Value);
                listener.Start();
                listeners[pair.Key] = listener;
                Write("listening " + pair.Key + " on 127.0.0.1:" + Port(pair.Key));
            }
            foreach (KeyValuePair<string, TcpListener> pair in listeners)
            {
                string kind = pair.Key;
                TcpListener listener = pair.Value;
                new Thread(() => Accept(kind, listener)) { IsBackground = true, Name = "stand-in " + kind }.Start();
            }
        }

        public void Stop()
        {
            running = false;
            foreach (TcpListener listener in listeners.Values)
            {
                listener.Stop();
            }
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// The actual port of B, Z, W, F or "web"; 0 when the script does not listen for it.
        /// </summary>
        public int Port(string kind)
        {
            TcpListener listener;
            return listeners.TryGetValue(kind, out listener) ? ((IPEndPoint)listener.LocalEndpoint).Port : 0;
        }

        /// <summary>
        /// Everything received so far, in order.
        /// </summary>
        public List<Received> Received()
        {
            lock (received)
            {
                return received.ToList();
            }
        }

        public List<Received> Received(string kind, int main, int assistant)
        {
            return Received().Where(r => r.Kind == kind && r.Main == main && r.Assistant == assistant).ToList();
        }

        /// <summary>
        /// The first such message received (or already received); throws TimeoutException after timeoutMs.
        /// </summary>
        public Received WaitFor(string kind, int main, int assistant, int timeoutMs = 5000)
        {
            return WaitFor(r => r.Kind == kind && r.Main == main && r.Assistant == assistant, kind + " " + main + " " + assistant, timeoutMs);
        }

        public Received WaitForWeb(string path, int timeoutMs = 5000)
        {
            return WaitFor(r => r.Kind == "web" && r.Path == path.TrimStart('/'), "web /" + path.TrimStart('/'), timeoutMs);
        }

        private Received WaitFor(Func<Received, bool> match, string what, int timeoutMs)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (received)
            {
                while (true)
                {
                    Received found = received.FirstOrDefault(match);
                    if (found != null)
                    {
                        return found;
                    }
                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        throw new TimeoutException("the stand-in server did not receive " + what + "; it received: "
                            + string.Join("; ", received.Select(r => r.ToString())));
                    }
                    Monitor.Wait(received, left);
                }
            }
        }

        private void Record(Received message)
        {
            lock (received)
            {
                received.Add(message);
                Monitor.PulseAll(received);
            }
            Write(message.ToString());
        }

        private void Write(string line)
        {
            Action<string> log = Log;
            if (log != null)
            {
                log(line);
            }
        }

        private void Accept(string kind, TcpListener listener)
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                Thread thread = kind == "web" ? new Thread(() => Web(client)) : new Thread(() => Serve(kind, client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// One TCP connection: the connect rule, the timers, then frames (plain or encrypted) until it closes.
        /// </summary>
        private void Serve(string kind, TcpClient client)
        {
            Write(kind + " connection opened");
            NetworkStream stream = client.GetStream();
            Dictionary<Rule, bool> started = new Dictionary<Rule, bool>();
            Context context = new Context { Port = Port, Started = started };
            Dictionary<Rule, Timer> timers = new Dictionary<Rule, Timer>();
            try
            {
                Rule connect = script.Rules.FirstOrDefault(r => r.Kind == kind && r.Trigger == "connect");
                if (connect != null)
                {
                    Answer(stream, connect, context);
                }
                foreach (Rule rule in script.Rules.Where(r => r.Kind == kind && r.Trigger == "every" && r.After == null))
                {
                    StartTimer(timers, stream, rule, context);
                }
                byte[] buffer = new byte[8192];
                int count = 0;
                while (running)
                {
                    if (count == buffer.Length)
                    {
                        Array.Resize(ref buffer, buffer.Length * 2);
                    }
                    int read = stream.Read(buffer, count, buffer.Length - count);
                    if (read <= 0)
                    {
                        break;
                    }
                    count += read;
                    byte[] frame;
                    int used;
                    while ((used = TakeFrame(buffer, count, out frame)) > 0)
                    {
                        Buffer.BlockCopy(buffer, used, buffer, 0, count - used);
                        count -= used;
                        Handle(kind, stream, frame, timers, started);
                    }
                    if (used < 0)
                    {
                        Write(kind + " error: a bad frame (first uint " + BitConverter.ToUInt32(buffer, 0) + "); closing");
                        break;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            finally
            {
                lock (timers)
                {
                    foreach (Timer timer in timers.Values)
                    {
                        timer.Dispose();
                    }
                    timers.Clear();
                }
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
                Write(kind + " connection closed");
            }
        }

        /// <summary>
        /// The length of the first whole frame and its plain form; 0 when more bytes are needed, -1 when bad.
        /// </summary>
        private static int TakeFrame(byte[] buffer, int count, out byte[] frame)
        {
            frame = null;
            if (count < 4)
            {
                return 0;
            }
            uint first = BitConverter.ToUInt32(buffer, 0);
            if (first == DataParse.ENCRYPT_MAGIC)
            {
                if (count < 16)
                {
                    return 0;
                }
                int length = BitConverter.ToInt32(buffer, 4);
                if (length <= 0 || length > MaxFrame)
                {
                    return -1;
                }
                if (count < 16 + length)
                {
                    return 0;
                }
                byte[] plain = new byte[length];
                byte[] key = CryptKey;
                if (!Des3.DataDecrypt(buffer, 16 + length, ref plain, ref key, key.Length))
                {
                    return -1;
                }
                uint size = BitConverter.ToUInt32(plain, 0);
                if (size < 24 || size > length)
                {
                    return -1;
                }
                frame = plain.Take((int)size).ToArray();
                return 16 + length;
            }
            if (first < 24 || first > MaxFrame)
            {
                return -1;
            }
            if (count < first)
            {
                return 0;
            }
            frame = buffer.Take((int)first).ToArray();
            return (int)first;
        }

        /// <summary>
        /// (Re)starts an 'every' rule's timer on this connection: first at its 'at' (or one period), then each period.
        /// </summary>
        private void StartTimer(Dictionary<Rule, Timer> timers, NetworkStream stream, Rule rule, Context context)
        {
            TimeSpan period = TimeSpan.FromSeconds(rule.Seconds);
            lock (timers)
            {
                Timer old;
                if (timers.TryGetValue(rule, out old))
                {
                    old.Dispose();
                }
                timers[rule] = new Timer(_ => Answer(stream, rule, context), null, rule.At < 0 ? period : TimeSpan.FromSeconds(rule.At), period);
            }
        }

        private void Handle(string kind, NetworkStream stream, byte[] frame, Dictionary<Rule, Timer> timers, Dictionary<Rule, bool> started)
        {
            NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(frame);
            Received message = new Received
            {
                Kind = kind,
                Main = (int)head.dwMainID,
                Assistant = (int)head.dwAssistantID,
                Handle = (int)head.dwHandleCode,
                Body = frame.Skip(24).ToArray(),
            };
            Context context = new Context { Port = Port, Started = started };
            Rule answer = null;
            foreach (Rule rule in script.Rules.Where(r => r.Kind == kind && r.Trigger == "message" && r.Main == head.dwMainID && r.Assistant == head.dwAssistantID && Answering(started, r)))
            {
                try
                {
                    context.Request = rule.Struct == null ? null : DataParse.BytesToStruct(message.Body, rule.Struct);
                    context.Rest = message.Body.Skip(rule.Struct == null ? 0 : (int)typeof(DataParse).GetMethod("GetStructLength").MakeGenericMethod(rule.Struct).Invoke(null, null)).ToArray();
                    if (rule.Conditions.All(c => Values.Holds(context.Request, c, context)))
                    {
                        answer = rule;
                        break;
                    }
                }
                catch (Exception e)
                {
                    Write(kind + " error in " + rule.Name + ": " + e.Message);
                }
            }
            message.Rule = answer == null ? null : answer.Name;
            Record(message);
            if (answer != null)
            {
                Answer(stream, answer, context);
            }
            Seen(started, kind, head.dwMainID, head.dwAssistantID);
            foreach (Rule rule in script.Rules.Where(r => r.Kind == kind && r.Trigger == "every"))
            {
                if (rule.Until != null && rule.Until[0] == head.dwMainID && rule.Until[1] == head.dwAssistantID)
                {
                    lock (timers)
                    {
                        Timer timer;
                        if (timers.TryGetValue(rule, out timer))
                        {
                            timer.Dispose();
                            timers.Remove(rule);
                        }
                    }
                }
                else if (rule.After != null && rule.After[0] == head.dwMainID && rule.After[1] == head.dwAssistantID && StartsTimer(rule, message.Body))
                {
                    StartTimer(timers, stream, rule, new Context { Port = Port, Started = started });
                }
            }
        }

        /// <summary>Whether a message rule answers now: one with 'after' only once started, one with 'until' only till stopped.</summary>
        private static bool Answering(Dictionary<Rule, bool> started, Rule rule)
        {
            lock (started)
            {
                bool answering;
                return started.TryGetValue(rule, out answering) ? answering : rule.After == null;
            }
        }

        /// <summary>A message came or went on the connection: the message rules that it starts or stops.</summary>
        private void Seen(Dictionary<Rule, bool> started, string kind, uint main, uint assistant)
        {
            lock (started)
            {
                foreach (Rule rule in script.Rules.Where(r => r.Kind == kind && r.Trigger == "message"))
                {
                    if (rule.Until != null && rule.Until[0] == main && rule.Until[1] == assistant)
                    {
                        started[rule] = false;
                    }
                    else if (rule.After != null && rule.After[0] == main && rule.After[1] == assistant)
                    {
                        started[rule] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Whether the message that starts the timer holds its rule's conditions (when 'after' names a struct).
        /// </summary>
        private bool StartsTimer(Rule rule, byte[] body)
        {
            if (rule.AfterStruct == null)
            {
                return true;
            }
            Context context = new Context { Port = Port };
            try
            {
                context.Request = DataParse.BytesToStruct(body, rule.AfterStruct);
                return rule.AfterConditions.All(c => Values.Holds(context.Request, c, context));
            }
            catch (Exception e)
            {
                Write(rule.Kind + " error in " + rule.Name + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the rule's replies in plain frames; a reply that cannot be built is logged and skipped.
        /// </summary>
        private void Answer(NetworkStream stream, Rule rule, Context context)
        {
            foreach (Reply reply in rule.NextReplies())
            {
                byte[] bytes;
                try
                {
                    bytes = Values.Build(reply, context);
                }
                catch (Exception e)
                {
                    Write(rule.Kind + " error in " + rule.Name + ": " + (e.InnerException ?? e).Message);
                    continue;
                }
                try
                {
                    lock (stream)
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    return;
                }
                if (context.Started != null)
                {
                    Seen(context.Started, rule.Kind, reply.Main, reply.Assistant);
                }
            }
        }

        /// <summary>
        /// One HTTP request: the first web rule whose path and query conditions hold answers it; else 404.
        /// </summary>
        private void Web(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string head = ReadHead(stream);
                string[] request = head.Split(new[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');
                if (request.Length < 2)
                {
                    return;
                }
                string target = request[1];
                int mark = target.IndexOf('?');
                Received message = new Received
                {
                    Kind = "web",
                    Path = Uri.UnescapeDataString(mark < 0 ? target : target.Substring(0, mark)).TrimStart('/'),
                    Query = mark < 0 ? "" : target.Substring(mark + 1),
                    Body = new byte[0],
                };
                foreach (string pair in message.Query.Split('&').Where(p => p.Length > 0))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    message.Params[Decode(parts[0])] = parts.Length > 1 ? Decode(parts[1]) : "";
                }
                Rule answer = script.Rules.FirstOrDefault(r => r.Trigger == "web"
                    && string.Equals(r.WebPath, message.Path, StringComparison.OrdinalIgnoreCase)
                    && r.Conditions.All(c => message.Params.ContainsKey(c.Path) && message.Params[c.Path] == c.Value));
                message.Rule = answer == null ? null : answer.Name;
                Record(message);
                string status = "200 OK";
                string type = "application/json; charset=utf-8";
                byte[] body;
                if (answer == null)
                {
                    status = "404 Not Found";
                    body = new byte[0];
                }
                else if (answer.WebFile != null)
                {
                    string file = System.IO.Path.Combine(folder, answer.WebFile);
                    type = file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml; charset=utf-8" : "application/octet-stream";
                    if (File.Exists(file))
                    {
                        body = File.ReadAllBytes(file);
                    }
                    else
                    {
                        Write("web error in " + answer.Name + ": no file " + answer.WebFile);
                        status = "404 Not Found";
                        body = new byte[0];
                    }
                }
                else
                {
                    string text = Regex.Replace(answer.WebText, @"\$(\w+)", m => message.Params.TryGetValue(m.Groups[1].Value, out string value) ? value : m.Value);
                    body = Encoding.UTF8.GetBytes(text);
                }
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(header, 0, header.Length);
                stream.Write(body, 0, body.Length);
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }

        /// <summary>
        /// The request line and headers; a request body (Content-Length) is read and dropped.
        /// </summary>
        private static string ReadHead(NetworkStream stream)
        {
            List<byte> bytes = new List<byte>();
            while (bytes.Count < 65536)
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    break;
                }
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                {
                    break;
                }
            }
            string head = Encoding.ASCII.GetString(bytes.ToArray());
            Match length = Regex.Match(head, @"\r\nContent-Length:\s*(\d+)", RegexOptions.IgnoreCase);
            for (int left = length.Success ? int.Parse(length.Groups[1].Value) : 0; left > 0 && stream.ReadByte() >= 0; left--)
            {
            }
            return head;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }
}
