using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CentralServerStandIn;
using Module.Common.NorviLio;
using NorviLio;
using Program.Tests.Server;
using Program.Tests.WAccess;
using Win.Common;
using WindowsServiceApp;
using Xunit;

namespace Program.Tests.Host
{
    /// <summary>The service host (WindowsServiceApp) against the central server stand-in and sc.</summary>
    [Collection("CentralServer")]
    public class ServiceHostTests
    {
        /// <summary>
        /// The plug-in id that every PluginHost in these tests is created with.
        /// </summary>
        private const string WAccessPlugin = "p0000000-0000-0000-0000-000000000007";
        private readonly CentralServerFixture _central;

        public ServiceHostTests(CentralServerFixture central) => _central = central;

        /// <summary>
        /// Polls read every 200 ms until done accepts the value or 30 seconds pass. It returns the
        /// last value read either way, so the caller must assert on it; for example, a cardholder
        /// that never appears comes back as null after about 30 s.
        /// </summary>
        private static async Task<T> WaitForAsync<T>(Func<T> read, Func<T, bool> done)
        {
            var watch = Stopwatch.StartNew();
            T value;
            while (!done(value = read()) && watch.Elapsed < TimeSpan.FromSeconds(30))
                await Task.Delay(200);
            return value;
        }

        /// <summary>The arguments of a process, as /proc gives them (NUL after each), or "" once it has ended.</summary>
        private static string CommandLine(string procDir)
        {
            // Entries in /proc that are not processes have no cmdline, and a process can end
            // between listing and reading. Both cases raise IOException (FileNotFoundException
            // included) and give the empty string.
            try { return File.ReadAllText(Path.Combine(procDir, "cmdline")); }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) { return string.Empty; }
        }

        [Fact]
        public async Task InstalledService_SignsInFindsTheLicenceRefusedRunsNothing_AndStopsWithNoProcessLeft()
        {
            // The host starts with no users, so nothing would need syncing even if the licence
            // allowed it.
            var host = await PluginHost.NewAsync(_central, WAccessPlugin, WAccessApi.Prefix, "waccess", "waccess", new object[0]);
            // Taking part of ConId makes the service name differ on each run, which keeps a
            // leftover service from clashing.
            var serviceName = "Sincronismo " + host.ConId.Substring(0, 8);
            var parameters = new Dictionary<string, string>
            {
                { "UserName", "sindico" }, { "Password", "sindico123" }, { "ConId", host.ConId }, { "PluginCondo", host.BpcId },
                { "endpointUrl", _central.Server.Url }, { "hubUrl", _central.Server.Url }, { "timeout", "60" }, { "hourexecsync", "00:00" },
            };

            // The finally block calls Install again with true as the cleanup counterpart, so the
            // service is handled even when an assertion fails.
            ProjectInstaller.Install(false, serviceName, string.Empty, string.Empty, parameters);
            try
            {
                // The parameters read back must equal exactly the ones written, with no extra or
                // missing keys.
                Assert.Equal(parameters, ServiceCtrl.ReadParameters(serviceName));

                ProjectInstaller.Start(serviceName);
                var logs = await host.LogsAsync(serviceName);
                // Finding the refusal message and an unchanged Idle status shows the service
                // signed in but ran no sync.
                Assert.Contains(logs, l => ((string)l["BLG_DESC"]).Contains("não possui licença ativa para biometria"));
                Assert.Equal((int)EnumBiometryStatus.Idle, (int)host.BiometryCondo["BCD_STATUS_SYNC"]);

                ProjectInstaller.Stop(serviceName);
                // The trailing NUL ends the -m: argument, so only this exact service name matches
                // and not a longer name with the same start.
                Assert.DoesNotContain(Directory.GetDirectories("/proc"), d => CommandLine(d).Contains("-m:" + serviceName + "\0"));
            }
            finally
            {
                ProjectInstaller.Install(true, serviceName, string.Empty, string.Empty, null);
            }
        }

        [Fact]
        public async Task KeptRunning_AHubMessageSyncsTheUsersItNames()
        {
            string ana = Guid.NewGuid().ToString(), bia = Guid.NewGuid().ToString();
            var host = await PluginHost.NewAsync(_central, WAccessPlugin, WAccessApi.Prefix, "waccess", "waccess",
                new[] { new { USR_ID = ana, USR_FIRSTNAME = "Ana", USR_LASTNAME = "Hub", USR_ACTIVE = "Y", USR_TAG = "", UST_ID = "1" } });
            // WinAppContext is static and read by the plug-in, so it must be set before
            // StartAsync.
            WinAppContext.SelectedCondoId = host.ConId;
            WinAppContext.SelectedPluginCondo = host.BpcId;
            var controller = await _central.PluginControllerAsync(host.ConId, host.BpcId, _central.Server.Url);

            // The start runs an initial sync, so Ana is already present when the await returns.
            await new ServiceCtrl(new[] { "Hub" }).StartAsync(controller, true, "0", string.Empty);
            Assert.NotNull(_central.Server.WAccess.Cardholders.SingleOrDefault(c => c.AuxText10 == ana));

            _central.Server.Save("users", Newtonsoft.Json.Linq.JArray.FromObject(new[] { new { USR_ID = bia, CON_ID = host.ConId, USR_FIRSTNAME = "Bia", USR_LASTNAME = "Hub", USR_ACTIVE = "Y", USR_TAG = "", UST_ID = "1" } }));
            await _central.PostStubAsync($"stub/broadcast/NotificationNorviLioHub/{host.ConId}", new { CondoID = host.ConId, UserID = bia });

            // The hub-triggered sync runs asynchronously, so this polls for Bia instead of
            // asserting straight away.
            var bia_ = await WaitForAsync(() => _central.Server.WAccess.Cardholders.SingleOrDefault(c => c.AuxText10 == bia), c => c != null);
            Assert.Equal("Bia", bia_?.FirstName);
        }

        [Theory]
        [InlineData(1, typeof(global::NorviLio.Virdi.Main))]
        [InlineData(2, typeof(global::NorviLio.Teltevel.Main))]
        [InlineData(4, typeof(global::NorviLio.Melneria.Main))]
        [InlineData(6, typeof(global::NorviLio.AcessoNET.Main))]
        [InlineData(7, typeof(global::NorviLio.W_Access.Main))]
        [InlineData(8, typeof(global::NorviLio.Foracesso.Main))]
        [InlineData(100, typeof(BrotherPrinter.Main))]
        [InlineData(101, typeof(ControliD.Main))]
        public void CreatePlugin_IsTheClassThatTheTypeNames(int bpnType, Type expected)
        {
            // BCC_SERVER points at port 1 on loopback, so this passes only while CreatePlugin
            // builds the plug-in without reaching that server.
            var biometryCondo = new BiometryCondo
            {
                BiometryPluginCondo = new BiometryPluginCondo { BPN_TYPE = bpnType },
                BiometryDBConfgClient = new BiometryDBConfgClient { Type = 2, BCC_SERVER = "http://127.0.0.1:1" },
            };
            var controller = new PluginController(_central.Server.Url, CentralServerFixture.ConId, _central.Server.Url, "bpc", _central.Ticket, biometryCondo);

            Assert.IsType(expected, controller.CreatePlugin(false));
            // In these cases IsPrinter is true exactly for the types from 100 up.
            Assert.Equal(bpnType >= 100, ServiceCtrl.IsPrinter(biometryCondo));
        }

        [Fact]
        public void CreatePlugin_RefusesATypeWithoutAPlugin()
        {
            // Type 20 has no plug-in class in the mapping, so CreatePlugin throws
            // NotSupportedException.
            var biometryCondo = new BiometryCondo { BiometryPluginCondo = new BiometryPluginCondo { BPN_TYPE = 20 }, BiometryDBConfgClient = new BiometryDBConfgClient { Type = 2 } };
            var controller = new PluginController(_central.Server.Url, CentralServerFixture.ConId, _central.Server.Url, "bpc", _central.Ticket, biometryCondo);

            Assert.Throws<NotSupportedException>(() => controller.CreatePlugin(false));
        }
    }
}
