// Stands in for the central server of the condominium platform: its REST API (sign-in, licence,
// plug-in configuration, sync data, logs, guest book, licence plates) kept in memory and seeded
// from a JSON data file, and its SignalR 2 hubs (see Hubs.cs) that push messages to the hosts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CentralServerStandIn
{
    public sealed class CentralServer : IDisposable
    {
        #region Records

        /// <summary>
        /// Kinds of records kept, each with its key field. The data file is one object holding an
        /// array per kind.
        /// </summary>
        private static readonly Dictionary<string, string> KeyOf = new Dictionary<string, string>
        {
            ["condos"] = "ConId", ["accounts"] = "Id", ["users"] = "USR_ID", ["vehicles"] = "VEH_ID",
            ["accesscontrols"] = "ACC_ID", ["guestbooks"] = "CGB_ID", ["biometryplugin"] = "BPN_ID",
            ["plugincondo"] = "BPC_ID", ["dbconficlient"] = "BCC_ID", ["biometrycondo"] = "BCD_ID",
            ["biometryextendedparam"] = "BEP_ID", ["biometrylog"] = "BLG_ID", ["guesttypes"] = "CGT_ID",
            ["vehicletypes"] = "VET_ID", ["blocks"] = "CNB_ID", ["units"] = "CNU_ID", ["licenseplates"] = "VEH_ID",
        };

        private const int StatusInProgress = 31, StatusDone = 32;

        private readonly Dictionary<string, List<JObject>> _data = KeyOf.Keys.ToDictionary(k => k, k => new List<JObject>());
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly object _lock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly Hubs _hubs = new Hubs();

        public string Url { get; }

        /// <summary>The vendor APIs of the HTTP sync plug-ins, each under its own prefix.</summary>
        public WAccessApi WAccess { get; } = new WAccessApi();
        public ForacessoApi Foracesso { get; } = new ForacessoApi();

        public CentralServer(string prefix, string dataFile)
        {
            Url = prefix.EndsWith("/") ? prefix : prefix + "/";
            _listener.Prefixes.Add(Url);
            if (!string.IsNullOrEmpty(dataFile))
                foreach (var kind in JObject.Parse(File.ReadAllText(dataFile)).Properties())
                    Save(kind.Name.ToLowerInvariant(), kind.Value);
        }

        /// <summary>A loopback prefix on a port that is free now.</summary>
        public static string FreePrefix()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        /// <summary>A copy of the records of one kind as stored now.</summary>
        public List<JObject> Records(string kind)
        {
            lock (_lock)
                return Kind(kind).Select(r => (JObject)r.DeepClone()).ToList();
        }

        /// <summary>Stores one record or an array of them (new key when missing) and answers them.</summary>
        public JArray Save(string kind, JToken records)
        {
            lock (_lock)
            {
                var saved = new JArray();
                var list = Kind(kind);
                var key = KeyOf[kind];
                foreach (var rec in (records is JArray arr ? arr.ToArray() : new[] { records }).OfType<JObject>())
                {
                    var item = (JObject)rec.DeepClone();
                    if (string.IsNullOrEmpty((string)item[key]))
                        item[key] = Guid.NewGuid().ToString();
                    var index = list.FindIndex(r => (string)r[key] == (string)item[key]);
                    if (index >= 0) list[index] = item; else list.Add(item);
                    saved.Add(item.DeepClone());
                }
                return saved;
            }
        }

        private List<JObject> Kind(string kind)
        {
            if (!_data.TryGetValue(kind ?? "", out var list))
                throw new HttpError(404, $"Tipo de registro desconhecido: {kind}");
            return list;
        }

        private IEnumerable<JObject> OfCondo(string kind, string conId) =>
            Kind(kind).Where(r => string.Equals((string)r["CON_ID"], conId, StringComparison.OrdinalIgnoreCase));

        private static bool Active(JObject r) => r["Status"] == null || r["Status"].Type == JTokenType.Null || (int)r["Status"] == 1;

        private static IEnumerable<JObject> Page(IEnumerable<JObject> items, string offset, string limit) =>
            items.Skip(int.TryParse(offset, out var o) ? o : 0).Take(int.TryParse(limit, out var l) ? l : int.MaxValue);

        private static bool Contains(JToken value, string search) =>
            string.IsNullOrEmpty(search) || search == "null" ||
            ((string)value ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;

        #endregion

        #region Listener

        public CentralServer Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
            return this;
        }

        public void Stop()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _hubs.CloseAll();
        }

        public void Dispose() => Stop();

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                var _ = Task.Run(() => HandleAsync(context));
            }
        }

        private async Task HandleAsync(HttpListenerContext context)
        {
            if (WAccess.TryHandle(context) || Foracesso.TryHandle(context))
                return;
            var req = context.Request;
            int status = 200;
            string answer;
            try
            {
                var body = ReadBody(req);
                var segs = req.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(Uri.UnescapeDataString).ToArray();
                var query = Form(req.Url.Query.TrimStart('?'));
                if (segs.Any(s => s.Equals("signalr", StringComparison.OrdinalIgnoreCase)) && segs.Length > 0)
                    answer = await _hubs.HandleAsync(segs.Last().ToLowerInvariant(), query, Form(body)).ConfigureAwait(false);
                else
                    answer = Route(req.HttpMethod, segs, body, req.Headers["Authorization"]);
            }
            catch (HttpError e)
            {
                status = e.Status;
                answer = e.Body ?? JsonConvert.SerializeObject(new { Message = e.Message });
            }
            catch (Exception e)
            {
                status = 500;
                answer = JsonConvert.SerializeObject(new { Message = e.Message });
            }
            Answer(context, status, answer);
        }

        internal static string ReadBody(HttpListenerRequest req)
        {
            using (var reader = new StreamReader(req.InputStream, req.ContentEncoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>Writes a JSON answer with its status; a client that has gone is ignored.</summary>
        internal static void Answer(HttpListenerContext context, int status, string answer)
        {
            try
            {
                var bytes = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        /// <summary>Fields of a query string or form body, names compared without case.</summary>
        internal static Dictionary<string, string> Form(string text)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in (text ?? "").Split('&').Where(p => p.Length > 0))
            {
                var kv = pair.Split(new[] { '=' }, 2);
                fields[Unescape(kv[0])] = kv.Length > 1 ? Unescape(kv[1]) : "";
            }
            return fields;
        }

        private static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        #endregion

        #region Routes

        private string Route(string method, string[] segs, string body, string authorization)
        {
            var route = method + " " + string.Join("/", segs.Take(2)).ToLowerInvariant();
            string Arg(int i) => segs.Length > i ? segs[i] : null;
            JToken Body() => string.IsNullOrWhiteSpace(body) ? JValue.CreateNull() : JToken.Parse(body);

            if (route == "POST token")
                return SignIn(Form(body));
            if (segs.Length > 0 && segs[0].Equals("api", StringComparison.OrdinalIgnoreCase))
            {
                // Tokens are never removed from the set, so a token stays valid until the stub
                // stops, even though the sign-in answer states a 12-hour expiry.
                var token = authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7).Trim() : null;
                lock (_lock)
                    if (token == null || !_tokens.Contains(token))
                        throw new HttpError(401, "Authorization has been denied for this request.");
            }

            lock (_lock)
            {
                switch (route)
                {
                    // Stand-in only: add records while running, and push a message through a hub.
                    case "POST stub/records":
                        return Json(Save(Arg(2)?.ToLowerInvariant(), Body()));
                    case "POST stub/broadcast":
                        return Json(_hubs.Broadcast(Arg(2), Arg(3), Body()));

                    case "GET api/userinfo":
                        return Json(UserInfo(Arg(2)));
                    case "GET api/getlicenseinfo":
                        // The licence is always refused: inactive, expired, no packages.
                        return Json(new JObject { ["ExpirationDate"] = DateTime.Today.AddDays(-30), ["LicenseStatus"] = 0, ["LicenseType"] = 0, ["Signed"] = false, ["Packages"] = new JArray() });
                    case "GET api/getalprkey":
                    case "GET api/getalprserverkey":
                        // No plate-recognition licence key is issued here.
                        return "null";

                    case "GET api/getguesttypes":
                        return Json(new JArray(Kind("guesttypes")));
                    case "GET api/getvehicletype":
                        return Json(new JArray(Kind("vehicletypes")));
                    case "GET api/getcondoblocks":
                        return Json(new JArray(OfCondo("blocks", Arg(2))));
                    case "GET api/getcondounits":
                        return Json(new JArray(Page(OfCondo("units", Arg(2)).Where(u => (string)u["CNB_ID"] == Arg(3)), Arg(4), Arg(5))));
                    case "GET api/searchusers":
                        return Json(new JArray(Page(OfCondo("users", Arg(2)).Where(u => Contains(FullName(u), Arg(5))), Arg(3), Arg(4)).Select(AsUser)));
                    case "GET api/findguestbyname":
                        return Json(new JArray(Page(OfCondo("guestbooks", Arg(3)).Where(g => Contains(g["CGB_NAME"], Arg(2))), Arg(4), Arg(5))));
                    case "GET api/getguestbookinfoprinter":
                        return Json(OfCondo("guestbooks", Arg(2)).FirstOrDefault(g => (string)g["CGB_ID"] == Arg(3)));
                    case "POST api/insertorupdateguestbook":
                        return Json(Save("guestbooks", Body())[0]);
                    case "POST api/checkinguestbook":
                        return Json(new JObject { ["Data"] = CheckIn((JObject)Body()) });
                    case "PUT api/dateoutguestbook":
                        return Json(DateOut(Body()));

                    case "GET api/licenseplate":
                        return Json(new JArray(OfCondo("licenseplates", Arg(2))));
                    case "POST api/licenseplate":
                        return Json(Save("licenseplates", Body()).Count > 0);
                    case "POST api/statuslicenseplate":
                        return Json(new JArray(((Body() as JArray) ?? new JArray()).OfType<JObject>().Select(v => PlateStatus(Arg(2), v))));

                    case "GET api/biometryplugin":
                        return Json(new JArray(Kind("biometryplugin")));
                    case "GET api/dbconficlient":
                        return Json(new JArray(OfCondo("dbconficlient", Arg(2)).Where(Active)));
                    case "POST api/dbconficlient":
                        return Json(Save("dbconficlient", Body())[0]);
                    case "DELETE api/dbconficlient":
                        return Json(Kind("dbconficlient").RemoveAll(r => (string)r["CON_ID"] == Arg(2) && (string)r["BCC_ID"] == Arg(3)) > 0);
                    case "GET api/plugincondo":
                        return Json(new JArray(OfCondo("plugincondo", Arg(2)).Where(Active).Select(WithPlugin)));
                    case "POST api/plugincondo":
                        return Json(WithPlugin((JObject)Save("plugincondo", Body())[0]));
                    case "DELETE api/plugincondo":
                        return Json(Kind("plugincondo").RemoveAll(r => (string)r["CON_ID"] == Arg(2) && (string)r["BPC_ID"] == Arg(3)) > 0);
                    case "GET api/biometrycondo":
                        return Json(BiometryCondo(Arg(2), Arg(3)));
                    case "POST api/biometrycondo":
                        return Json(SaveBiometryCondo((JObject)Body()));
                    case "GET api/allowsyncbiometry":
                        return Json((int?)BiometryCondo(Arg(2), Arg(3))?["BCD_STATUS_SYNC"] != StatusInProgress);
                    case "GET api/biometryextendedparam":
                        return Json(new JArray(OfCondo("biometryextendedparam", Arg(2)).Where(p => (string)p["BPN_ID"] == Arg(3))));
                    case "POST api/biometryextendedparam":
                        return Json(Save("biometryextendedparam", Body()).Count > 0);
                    case "DELETE api/biometryextendedparam":
                        return Json(Kind("biometryextendedparam").RemoveAll(p => (string)p["BEP_ID"] == Arg(2)) > 0);
                    case "GET api/biometrylog":
                        return Json(new JArray(OfCondo("biometrylog", Arg(2))));
                    case "POST api/biometrylog":
                        var log = (JObject)Body();
                        log["BLG_DATE"] = DateTime.Now;
                        return Json(Save("biometrylog", log).Count > 0);
                    case "POST api/biometrydataitems":
                        return Json(BiometryData(Arg(2), Body() as JArray));
                }
            }
            throw new HttpError(404, $"No HTTP resource was found that matches the request URI '{string.Join("/", segs)}'.");
        }

        private static string Json(object value) => JsonConvert.SerializeObject(value);

        #endregion

        #region Sign-in and users

        private string SignIn(Dictionary<string, string> form)
        {
            lock (_lock)
            {
                // A plain sign-in: the ticket is for the account named, else the data file's first one.
                var accounts = Kind("accounts");
                // Only UserName is read, and the password and grant type are never checked. An
                // unknown name still gets a token for the first account. An empty accounts array
                // makes First throw, which is answered as a 500.
                var account = accounts.FirstOrDefault(a => string.Equals((string)a["UserName"], form.TryGetValue("UserName", out var u) ? u : null, StringComparison.OrdinalIgnoreCase))
                              ?? accounts.First();
                var token = Guid.NewGuid().ToString("N");
                _tokens.Add(token);
                return Json(new JObject
                {
                    ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 43200,
                    ["user_id"] = account["Id"], ["email"] = account["Mail"], ["full_name"] = FullName(account),
                    [".issued"] = DateTime.Now, [".expires"] = DateTime.Now.AddHours(12),
                    ["condo_list"] = Json(new JArray(Kind("condos"))),
                });
            }
        }

        private JObject UserInfo(string usrId)
        {
            var account = Kind("accounts").FirstOrDefault(a => (string)a["Id"] == usrId);
            if (account == null)
                return null;
            var user = (JObject)account.DeepClone();
            user.Remove("UserName");
            user.Remove("Password");
            user["FullName"] = FullName(account);
            return user;
        }

        private static string FullName(JObject r) =>
            ((string)(r["FirstName"] ?? r["USR_FIRSTNAME"]) + " " + (string)(r["LastName"] ?? r["USR_LASTNAME"])).Trim();

        /// <summary>A sync user record in the shape of the user search.</summary>
        private static JObject AsUser(JObject u) => new JObject
        {
            ["Id"] = u["USR_ID"], ["FirstName"] = u["USR_FIRSTNAME"], ["LastName"] = u["USR_LASTNAME"], ["FullName"] = FullName(u),
            ["Mail"] = u["USR_MAIL"], ["Phone"] = u["USR_PHONE"], ["Gender"] = u["USR_GENDER"], ["CPFCNPJ"] = u["USR_CPFCNPJ"],
            ["USR_RG"] = u["USR_RG"], ["ROL_ID"] = u["ROL_ID"], ["UserType"] = u["UST_ID"], ["UserTypeName"] = u["UST_NAME"],
        };

        #endregion

        #region Plug-ins and sync

        /// <summary>The plug-in condo with the catalogue's type, factory and description.</summary>
        private JObject WithPlugin(JObject pluginCondo)
        {
            var copy = (JObject)pluginCondo.DeepClone();
            var plugin = Kind("biometryplugin").FirstOrDefault(p => (string)p["BPN_ID"] == (string)copy["BPN_ID"]);
            if (plugin != null)
                foreach (var field in new[] { "BPN_TYPE", "BPN_FACTORY_NAME", "BPN_DESCRIPTION" })
                    copy[field] = plugin[field];
            return copy;
        }

        /// <summary>
        /// The sync record of a plug-in condo (made on first read) with its plug-in condo and
        /// database configuration; null when the plug-in condo does not exist.
        /// </summary>
        private JObject BiometryCondo(string conId, string bpcId)
        {
            var pluginCondo = OfCondo("plugincondo", conId).FirstOrDefault(p => (string)p["BPC_ID"] == bpcId);
            if (pluginCondo == null)
                return null;
            var record = OfCondo("biometrycondo", conId).FirstOrDefault(b => (string)b["BPC_ID"] == bpcId)
                ?? (JObject)Save("biometrycondo", new JObject { ["CON_ID"] = conId, ["BPC_ID"] = bpcId, ["BCD_STATUS_SYNC"] = 30, ["Status"] = 1 })[0];
            var copy = (JObject)record.DeepClone();
            copy["BiometryPluginCondo"] = WithPlugin(pluginCondo);
            copy["BiometryDBConfgClient"] = Kind("dbconficlient").FirstOrDefault(c => (string)c["BCC_ID"] == (string)pluginCondo["BCC_ID"]);
            return copy;
        }

        private JObject SaveBiometryCondo(JObject record)
        {
            record.Remove("BiometryPluginCondo");
            record.Remove("BiometryDBConfgClient");
            if ((int?)record["BCD_STATUS_SYNC"] == StatusDone)
                record["BCD_LAST_DATE_SYNC"] = DateTime.Now;
            var saved = (JObject)Save("biometrycondo", record)[0];
            return BiometryCondo((string)saved["CON_ID"], (string)saved["BPC_ID"]) ?? saved;
        }

        /// <summary>Users, vehicles and access controls of the condo; with a filter, only those of the users it names.</summary>
        private JObject BiometryData(string conId, JArray filter)
        {
            var ids = filter?.Select(f => (string)f["Id"]).ToList();
            bool Wanted(JObject r, string key) => ids == null || ids.Contains((string)r["USR_ID"]) || ids.Contains((string)r[key]);
            return new JObject
            {
                ["CON_ID"] = conId,
                ["Users"] = new JArray(OfCondo("users", conId).Where(u => Wanted(u, "USR_ID"))),
                ["AccessControls"] = new JArray(OfCondo("accesscontrols", conId).Where(a => Wanted(a, "ACC_ID"))),
                ["Vehicles"] = new JArray(OfCondo("vehicles", conId).Where(v => Wanted(v, "VEH_ID"))),
            };
        }

        /// <summary>Exit dates by visitor (CGV_ID), set on the guest book entries and visitor users.</summary>
        private bool DateOut(JToken items)
        {
            foreach (var item in (items as JArray ?? new JArray()).OfType<JObject>())
                foreach (var rec in Kind("guestbooks").Concat(Kind("users")).Where(r => (string)r["CGV_ID"] == (string)item["CGV_ID"]))
                    rec["CGB_DATEOUT"] = item["CGB_DATEOUT"];
            return true;
        }

        /// <summary>
        /// Check-in of a visitor's credential at a device: the latest guest book entry with that
        /// access tag gets the entry time, person and device; null when none has it.
        /// </summary>
        private JObject CheckIn(JObject request)
        {
            var entry = Kind("guestbooks").LastOrDefault(g => (string)g["CGB_ACCESSTAG"] == (string)request["ControlledId"]);
            if (entry != null)
            {
                entry["CGB_DATEIN"] = DateTime.Now;
                entry["PersonId"] = request["PersonId"];
                entry["DeviceId"] = request["DeviceId"];
            }
            return entry;
        }

        /// <summary>The plate record of a vehicle, found in the condo's vehicles and plates by its plate.</summary>
        private JObject PlateStatus(string conId, JObject vehicle)
        {
            string Plate(JToken t) => new string(((string)t ?? "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            var plate = Plate(vehicle["VEH_LICENSEPLATE"]);
            var found = OfCondo("licenseplates", conId).Concat(OfCondo("vehicles", conId))
                .FirstOrDefault(v => plate.Length > 0 && Plate(v["VEH_LICENSEPLATE"]) == plate);
            var item = (JObject)(found ?? vehicle).DeepClone();
            item["EXIST_PLATE"] = found != null;
            item["LAST_ACCESS"] = DateTime.Now;
            if (found != null)
                item["USR_FULLNAME"] = FullName(found);
            return item;
        }

        #endregion
    }

    /// <summary>An answer with an error status.</summary>
    public sealed class HttpError : Exception
    {
        public int Status { get; }
        public string Body { get; }

        public HttpError(int status, string message, string body = null) : base(message)
        {
            Status = status;
            Body = body;
        }
    }
}
