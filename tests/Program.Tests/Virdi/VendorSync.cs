using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Module.Common.NorviLio;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using NorviLio;
using Program.Tests.Server;
using Win.Common;

namespace Program.Tests.Virdi
{
    /// <summary>
    /// A vendor database in MariaDB made from stubs/sql, and a plug-in condo on the central server
    /// stand-in whose sync data is given as JSON, read back as the service host reads it.
    /// </summary>
    public sealed class VendorSync
    {
        private readonly CentralServerFixture _central;
        private readonly string _database;

        public string ConId { get; } = Guid.NewGuid().ToString();
        public string BpcId { get; private set; }

        public VendorSync(CentralServerFixture central, string database, params string[] sqlFiles)
        {
            _central = central;
            _database = database;
            using (var con = Open(null))
                Exec(con, $"DROP DATABASE IF EXISTS {database}; CREATE DATABASE {database};");
            using (var con = Open(database))
                foreach (var file in sqlFiles)
                    Exec(con, File.ReadAllText(StubsFile("sql", file)));
        }

        /// <summary>Stores the database configuration and the plug-in condo of BPN_ID on the stand-in.</summary>
        public VendorSync Register(string bpnId, Win.Common.ConnectionProviderType provider)
        {
            var bcc = _central.Server.Save("dbconficlient", JObject.FromObject(new
            {
                CON_ID = ConId, BCC_PROVIDER = (int)provider, BCC_SERVER = "127.0.0.1", BCC_INSTANCE = _database,
                BCC_USER = "program", BCC_PASSWORD = "program", Type = 1, Status = 1,
            }))[0]["BCC_ID"];
            BpcId = (string)_central.Server.Save("plugincondo", JObject.FromObject(new
            {
                CON_ID = ConId, BCC_ID = (string)bcc, BPN_ID = bpnId, BPC_DESCRIPTION = "Sync " + _database, Status = 1,
            }))[0]["BPC_ID"];
            return this;
        }

        /// <summary>Adds the records of the JSON object (an array per kind) to this condo on the stand-in.</summary>
        public void Data(string json)
        {
            foreach (var kind in JObject.Parse(json).Properties())
            {
                foreach (var record in kind.Value.OfType<JObject>())
                    record["CON_ID"] = ConId;
                _central.Server.Save(kind.Name, kind.Value);
            }
        }

        /// <summary>Takes a record out of this condo's sync data.</summary>
        public void Remove(string kind, string key, string id) =>
            _central.Server.Save(kind, new JObject { [key] = id, ["CON_ID"] = "removido" });

        /// <summary>
        /// The session, the BiometryCondo and the configuration as the service host prepares them
        /// before it creates the plug-in.
        /// </summary>
        public async Task<(BiometryCondo condo, ConfigGeralConnection config)> HostAsync()
        {
            WinAppContext.SetAuthTicket(_central.Ticket);
            WinAppContext.SelectedCondoId = ConId;
            WinAppContext.SelectedPluginCondo = BpcId;
            var condo = await new ApiBiometryCondo(_central.Ticket).GetBiometryCondoAsync(ConId, BpcId);
            WinAppContext.ServiceName = condo.BiometryPluginCondo.BPC_DESCRIPTION;
            return (condo, ProcessDataCore.NewConfigGeralConnection(condo));
        }

        public string Url => _central.Server.Url;

        /// <summary>Status of the last sync posted to the stand-in, and the errors it logged for the condo.</summary>
        public (int status, bool finished, string errors) Posted()
        {
            var condo = _central.Server.Records("biometrycondo").Single(r => (string)r["BPC_ID"] == BpcId);
            var errors = string.Join(" | ", _central.Server.Records("biometrylog").Where(r => (string)r["CON_ID"] == ConId).Select(r => (string)r["BLG_DESC"] + " " + (string)r["BLG_LOG"]));
            return ((int)condo["BCD_STATUS_SYNC"], condo["BCD_LAST_DATE_SYNC"]?.Type == JTokenType.Date, errors);
        }

        public void Exec(string sql)
        {
            using (var con = Open(_database))
                Exec(con, sql);
        }

        /// <summary>The rows of a query, each as its values joined by "|", NULL as "-".</summary>
        public string[] Rows(string sql)
        {
            var rows = new List<string>();
            using (var con = Open(_database))
            using (var cmd = new MySqlCommand(sql, con))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "-" : Convert.ToString(reader.GetValue(i)))));
            return rows.ToArray();
        }

        private static MySqlConnection Open(string database)
        {
            var con = new MySqlConnection($"Server=127.0.0.1;User ID=program;Password=program;{(database == null ? "" : "Database=" + database)}");
            con.Open();
            return con;
        }

        private static void Exec(MySqlConnection con, string sql)
        {
            using (var cmd = new MySqlCommand(sql, con))
                cmd.ExecuteNonQuery();
        }

        private static string StubsFile(params string[] parts)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var file = Path.Combine(new[] { dir.FullName, "stubs" }.Concat(parts).ToArray());
                if (File.Exists(file))
                    return file;
            }
            throw new FileNotFoundException(string.Join("/", parts));
        }
    }
}
