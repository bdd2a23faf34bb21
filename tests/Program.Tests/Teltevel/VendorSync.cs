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

namespace Program.Tests.Teltevel
{
    /// <summary>
    /// A vendor database made from stubs/sql, and a condominium of its own on the central server
    /// stand-in whose plug-in configuration names that database (through the SQL Server provider unless
    /// told otherwise).
    /// </summary>
    public sealed class VendorSync
    {
        public const string HubUrl = "http://127.0.0.1:9/";
        private readonly CentralServerFixture _f;

        public string ConId { get; } = Guid.NewGuid().ToString();
        public string BpcId { get; private set; }
        public string Database { get; }

        private VendorSync(CentralServerFixture f, string database)
        {
            _f = f;
            Database = database;
        }

        public static async Task<VendorSync> NewAsync(CentralServerFixture f, EnumBiometryPluginType type, string sqlFile, string database, bool create = true, string cnpj = null,
                          ConnectionProviderType provider = ConnectionProviderType.MSSqlConnectionProvider)
        {
            if (create)
                using (var con = Open(null))
                    Run(con, $"DROP DATABASE IF EXISTS {database}; CREATE DATABASE {database}; USE {database};\n" + File.ReadAllText(CentralServerFixture.Repository("stubs", "sql", sqlFile + ".sql")));
            var sync = new VendorSync(f, database);
            var bpn = (string)f.Server.Records("biometryplugin").First(p => (int)p["BPN_TYPE"] == (int)type)["BPN_ID"];
            sync.BpcId = (await f.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = sync.ConId, BPN_ID = bpn, BPN_AUX_EMP_CNPJ = cnpj }, new BiometryDBConfgClient
            {
                BCC_PROVIDER = (int)provider, Type = 1, BCC_SERVER = "127.0.0.1", BCC_INSTANCE = database, BCC_USER = "program", BCC_PASSWORD = "program",
            })).BPC_ID;
            return sync;
        }

        /// <summary>Stores records of one kind (users, vehicles, guestbooks) in this condominium.</summary>
        public void Add(string kind, params object[] records)
        {
            var items = JArray.FromObject(records);
            foreach (var item in items.OfType<JObject>())
                item["CON_ID"] = ConId;
            _f.Server.Save(kind, items);
        }

        /// <summary>The plug-in configuration as the service host makes it.</summary>
        public async Task<ConfigGeralConnection> ConfigAsync()
            => ProcessDataCore.NewConfigGeralConnection(await new ApiBiometryCondo(_f.Ticket).GetBiometryCondoAsync(ConId, BpcId));

        public int Status()
            => (int)_f.Server.Records("biometrycondo").Single(b => (string)b["BPC_ID"] == BpcId)["BCD_STATUS_SYNC"];

        public void Exec(string sql)
        {
            using (var con = Open(Database))
                Run(con, sql);
        }

        /// <summary>The rows of a query, each as its values joined by "|".</summary>
        public List<string> Rows(string sql)
        {
            var rows = new List<string>();
            using (var con = Open(Database))
            using (var cmd = new MySqlCommand(sql, con))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                    rows.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? "" : Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
            return rows;
        }

        private static MySqlConnection Open(string database)
        {
            var con = new MySqlConnection($"Server=127.0.0.1;User ID=program;Password=program{(database == null ? "" : ";Database=" + database)}");
            con.Open();
            return con;
        }

        private static void Run(MySqlConnection con, string sql)
        {
            using (var cmd = new MySqlCommand(sql, con))
                cmd.ExecuteNonQuery();
        }
    }
}
