// Stands in for the central server's SignalR 2 hubs (NotificationNorviLioHub, NotificationPrinterHub):
// the persistent-connection requests (negotiate, connect, start, send, poll, reconnect, abort) over
// long polling, hub invocations of Join(group), and broadcastMessage pushed to a group.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CentralServerStandIn
{
    internal sealed class Hubs
    {
        /// <summary>How long a poll is held open when there is nothing to send.</summary>
        private static readonly TimeSpan PollHold = TimeSpan.FromSeconds(20);

        private sealed class Connection
        {
            public readonly string Id = Guid.NewGuid().ToString();
            /// <summary>Hub names the connection subscribed to, as the client wrote them, by lower-case name.</summary>
            public readonly Dictionary<string, string> Hubs = new Dictionary<string, string>();
            /// <summary>Joined groups, as "hub/group" in lower case.</summary>
            public readonly HashSet<string> Groups = new HashSet<string>();
            public readonly List<JToken> Queue = new List<JToken>();
            public readonly SemaphoreSlim Signal = new SemaphoreSlim(0);
            public long Cursor;
            public bool Closed;
        }

        private readonly Dictionary<string, Connection> _connections = new Dictionary<string, Connection>();

        public async Task<string> HandleAsync(string action, Dictionary<string, string> query, Dictionary<string, string> form)
        {
            query.TryGetValue("transport", out var transport);
            if (action == "negotiate")
                return Negotiate(query);
            var conn = Find(query);
            switch (action)
            {
                case "connect":
                    // Only long polling is served; the client falls back to it.
                    if (transport != "longPolling")
                        throw new HttpError(400, $"Transport '{transport}' não suportado.");
                    return JsonConvert.SerializeObject(new { C = conn.Cursor.ToString(), S = 1, M = new JArray() });
                case "start":
                    return "{\"Response\":\"started\"}";
                case "poll":
                case "reconnect":
                    return await PollAsync(conn).ConfigureAwait(false);
                case "send":
                    return Invoke(conn, JObject.Parse(form.TryGetValue("data", out var data) ? data : "{}"));
                case "abort":
                    Close(conn);
                    return "";
            }
            throw new HttpError(404, $"Ação de conexão desconhecida: {action}");
        }

        private string Negotiate(Dictionary<string, string> query)
        {
            var conn = new Connection();
            lock (_connections)
                _connections[conn.Id] = conn;
            // The connection token is the bare connection id, which Find looks up directly, where
            // SignalR 2 hands out a protected token binding the connection id to the user.
            return JsonConvert.SerializeObject(new
            {
                Url = "/signalr",
                ConnectionToken = conn.Id,
                ConnectionId = conn.Id,
                KeepAliveTimeout = (double?)null,
                DisconnectTimeout = 30.0,
                ConnectionTimeout = PollHold.TotalSeconds,
                TryWebSockets = false,
                ProtocolVersion = query.TryGetValue("clientProtocol", out var version) ? version : "1.4",
                TransportConnectTimeout = 5.0,
                LongPollDelay = 0.0,
            });
        }

        /// <summary>The connection named by the request's token; its hubs come from connectionData.</summary>
        private Connection Find(Dictionary<string, string> query)
        {
            Connection conn = null;
            lock (_connections)
                if (!query.TryGetValue("connectionToken", out var token) || !_connections.TryGetValue(token, out conn) || conn.Closed)
                    throw new HttpError(403, "Conexão não reconhecida.");
            if (query.TryGetValue("connectionData", out var hubs) && !string.IsNullOrEmpty(hubs))
                lock (conn)
                    foreach (var hub in JArray.Parse(hubs).OfType<JObject>())
                        conn.Hubs[((string)(hub["Name"] ?? hub["name"]) ?? "").ToLowerInvariant()] = (string)(hub["Name"] ?? hub["name"]);
            return conn;
        }

        /// <summary>
        /// The messageId that the client sends back is ignored: messages leave the queue once one
        /// poll takes them, whereas SignalR 2 resumes from the client's cursor, so here a poll
        /// answer that never reaches the client loses its messages.
        /// </summary>
        private async Task<string> PollAsync(Connection conn)
        {
            var until = DateTime.UtcNow + PollHold;
            while (true)
            {
                lock (conn)
                    if (conn.Queue.Count > 0 || conn.Closed)
                    {
                        var messages = new JArray(conn.Queue);
                        conn.Cursor += conn.Queue.Count;
                        conn.Queue.Clear();
                        return JsonConvert.SerializeObject(new { C = conn.Cursor.ToString(), M = messages });
                    }
                var left = until - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !await conn.Signal.WaitAsync(left).ConfigureAwait(false))
                    lock (conn)
                        return JsonConvert.SerializeObject(new { C = conn.Cursor.ToString(), M = new JArray() });
            }
        }

        /// <summary>A hub invocation {H, M, A, I}: Join puts the connection in a group.</summary>
        private static string Invoke(Connection conn, JObject call)
        {
            var hub = ((string)call["H"] ?? "").ToLowerInvariant();
            var method = (string)call["M"];
            var args = call["A"] as JArray ?? new JArray();
            var id = (string)call["I"];
            lock (conn)
            {
                if (string.Equals(method, "Join", StringComparison.OrdinalIgnoreCase) && args.Count == 1)
                    conn.Groups.Add(hub + "/" + ((string)args[0] ?? "").ToLowerInvariant());
                else
                    return JsonConvert.SerializeObject(new { I = id, E = $"'{method}' method could not be resolved." });
            }
            return JsonConvert.SerializeObject(new { I = id });
        }

        /// <summary>Sends broadcastMessage(server, payload) to the group's connections on the hub; answers how many.</summary>
        public int Broadcast(string hub, string group, JToken payload)
        {
            var key = (hub ?? "").ToLowerInvariant() + "/" + (group ?? "").ToLowerInvariant();
            List<Connection> targets;
            lock (_connections)
                targets = _connections.Values.ToList();
            var sent = 0;
            foreach (var conn in targets)
            {
                lock (conn)
                {
                    if (conn.Closed || !conn.Groups.Contains(key))
                        continue;
                    conn.Queue.Add(new JObject { ["H"] = conn.Hubs.TryGetValue(hub.ToLowerInvariant(), out var name) ? name : hub, ["M"] = "broadcastMessage", ["A"] = new JArray("server", payload) });
                }
                conn.Signal.Release();
                sent++;
            }
            return sent;
        }

        private void Close(Connection conn)
        {
            lock (_connections)
                _connections.Remove(conn.Id);
            lock (conn)
                conn.Closed = true;
            conn.Signal.Release();
        }

        public void CloseAll()
        {
            List<Connection> all;
            lock (_connections)
                all = _connections.Values.ToList();
            all.ForEach(Close);
        }
    }
}
