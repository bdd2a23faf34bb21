using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Module.Common.NorviLio;
using Newtonsoft.Json.Linq;
using Program.Tests.Server;
using Win.Common;

namespace Program.Tests.WAccess
{
    /// <summary>
    /// A condo of its own on the central server stand-in with one API plug-in configuration, and
    /// one forced sync of a plug-in built as the service host builds it.
    /// </summary>
    internal sealed class PluginHost
    {
        private readonly CentralServerFixture _central;

        public string ConId { get; } = Guid.NewGuid().ToString();
        public string BpcId { get; private set; }

        private PluginHost(CentralServerFixture central) => _central = central;

        /// <summary>Stores the plug-in configuration (API type, BCC_SERVER at a vendor stand-in) and the condo's sync data.</summary>
        public static async Task<PluginHost> NewAsync(CentralServerFixture central, string bpnId, string vendorPrefix, string user, string password,
            object users, object vehicles = null, object accessControls = null)
        {
            var host = new PluginHost(central);
            host.BpcId = (await central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = host.ConId, BPC_DESCRIPTION = "Integração", BPN_ID = bpnId }, new BiometryDBConfgClient
            {
                BCC_DESCRIPTION = "Integração", BCC_SERVER = central.Server.Url + vendorPrefix.TrimEnd('/'), BCC_USER = user, BCC_PASSWORD = password, Type = 2,
            })).BPC_ID;
            foreach (var (kind, items) in new[] { ("users", users), ("vehicles", vehicles), ("accesscontrols", accessControls) })
            {
                var records = JArray.FromObject(items ?? new object[0]);
                foreach (var record in records)
                    record["CON_ID"] = host.ConId;
                central.Server.Save(kind, records);
            }
            return host;
        }

        /// <summary>
        /// Fills the session as the service host does and runs one forced sync of the plug-in that
        /// the host's PluginController makes for the configuration.
        /// </summary>
        public async Task SyncAsync(object[] args = null)
        {
            var (condo, plugin) = (WinAppContext.SelectedCondoId, WinAppContext.SelectedPluginCondo);
            WinAppContext.SelectedCondoId = ConId;
            WinAppContext.SelectedPluginCondo = BpcId;
            try
            {
                var sync = (await _central.PluginControllerAsync(ConId, BpcId, _central.Server.Url)).CreatePlugin(true);
                await Task.Run(() => sync.ExecuteAsync(args));
            }
            finally
            {
                WinAppContext.SelectedCondoId = condo;
                WinAppContext.SelectedPluginCondo = plugin;
            }
        }

        public JObject BiometryCondo => _central.Server.Records("biometrycondo").Single(r => (string)r["CON_ID"] == ConId);

        /// <summary>The condo's logs on the central server, waiting a while for those posted without waiting.</summary>
        public async Task<List<JObject>> LogsAsync(params string[] expected)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var logs = _central.Server.Records("biometrylog").Where(l => (string)l["CON_ID"] == ConId).ToList();
                if (watch.Elapsed.TotalSeconds > 10 || expected.All(e => logs.Any(l => ((string)l["BLG_DESC"] ?? "").Contains(e))))
                    return logs;
                await Task.Delay(100);
            }
        }
    }
}
