/*
 * Runs a ProcessData subclass through ExecuteAsync against the CentralServerFixture server and
 * checks the sync status and log records the base class leaves there. RecordingSync reads the
 * condo's BCD_STATUS_SYNC from the server inside DoExecuteAsync, so a test can see the status
 * while the work runs. It can also throw a set exception to drive the failure path. Each test
 * makes its own plug-in condo, so one test's status changes never reach another.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Module.Common.NorviLio;
using NorviLio;
using Program.Tests.Server;
using Win.Common;
using Xunit;

namespace Program.Tests.NorviLio
{
    /// <summary>
    /// The bookkeeping every sync goes through (ProcessData), against the central server stand-in.
    /// </summary>
    [Collection("CentralServer")]
    public class ProcessDataBookkeepingTests
    {
        private const string ConId = CentralServerFixture.ConId;
        private readonly CentralServerFixture _central;

        public ProcessDataBookkeepingTests(CentralServerFixture central) => _central = central;

        /// <summary>A plug-in whose sync records the status the server held while it ran.</summary>
        private sealed class RecordingSync : ProcessData
        {
            /// <summary>
            /// Stays null when ExecuteAsync never calls DoExecuteAsync, and that is how the refused
            /// run is told apart from the forced one.
            /// </summary>
            public int? StatusWhileRunning;
            public Exception Failure;

            public RecordingSync(string pluginCondoId, AuthResultTicket ticket, bool forceSync)
                : base("", CentralServerFixture.ConId, pluginCondoId, "", ticket, new ConfigGeralConnection { Type = 2 }, forceSync)
            {
            }

            protected override async Task<bool> DoExecuteAsync(object[] args = null)
            {
                // Read from the server, not from local state, so the value is whatever was posted
                // before this method was called.
                StatusWhileRunning = (await ApiBiometryCondo.GetBiometryCondoAsync(ConId, PluginCondoId)).BCD_STATUS_SYNC;
                if (Failure != null)
                    throw Failure;
                return true;
            }
        }

        private async Task<string> NewPluginCondoAsync()
        {
            // Each call saves a new plug-in condo under the shared ConId and returns the BPC_ID
            // the server assigned, so tests never share a sync status.
            var pluginCondo = await _central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = ConId, BPC_DESCRIPTION = Guid.NewGuid().ToString(), BPN_ID = "p0000000-0000-0000-0000-000000000007" },
                new BiometryDBConfgClient { BCC_SERVER = "127.0.0.1", Type = 2 });
            return pluginCondo.BPC_ID;
        }

        private Task<BiometryCondo> StatusAsync(string pluginCondoId) => new ApiBiometryCondo(_central.Ticket).GetBiometryCondoAsync(ConId, pluginCondoId);

        /// <summary>
        /// Matches by substring over every biometrylog record on the server, not only this test's;
        /// a null BLG_DESC counts as empty.
        /// </summary>
        private bool Logged(string text) => _central.Server.Records("biometrylog").Any(l => ((string)l["BLG_DESC"] ?? "").Contains(text));

        [Fact]
        public async Task Sync_RefusedWhileAnotherRunsUnlessForced()
        {
            var pluginCondoId = await NewPluginCondoAsync();
            var condo = await StatusAsync(pluginCondoId);
            // Puts the server in the in-progress state first, as if another sync were already
            // running.
            condo.BCD_STATUS_SYNC = (int)EnumBiometryStatus.InProgress;
            await new ApiBiometryCondo(_central.Ticket).PostBiometryCondoAsync(condo);

            var refused = new RecordingSync(pluginCondoId, _central.Ticket, false);
            await refused.ExecuteAsync();
            // Null proves DoExecuteAsync never ran; the status must stay as set and the refusal
            // must be logged.
            Assert.Null(refused.StatusWhileRunning);
            Assert.Equal((int)EnumBiometryStatus.InProgress, (await StatusAsync(pluginCondoId)).BCD_STATUS_SYNC);
            Assert.True(Logged("Existe uma sincronização em andamento."));

            // With forceSync true the same in-progress state does not block the run, and the
            // status ends as Done.
            var forced = new RecordingSync(pluginCondoId, _central.Ticket, true);
            await forced.ExecuteAsync();
            Assert.NotNull(forced.StatusWhileRunning);
            Assert.Equal((int)EnumBiometryStatus.Done, (await StatusAsync(pluginCondoId)).BCD_STATUS_SYNC);
        }

        [Fact]
        public async Task Sync_PostsStartWhileRunning_AndAFailureIsLoggedAndTheRunFinished()
        {
            var pluginCondoId = await NewPluginCondoAsync();
            var sync = new RecordingSync(pluginCondoId, _central.Ticket, false) { Failure = new InvalidOperationException("falha do dispositivo " + pluginCondoId) };

            await sync.ExecuteAsync();

            // InProgress was on the server while the body ran, and Done is there afterwards even
            // though the body threw; the exception message is in the log.
            Assert.Equal((int)EnumBiometryStatus.InProgress, sync.StatusWhileRunning);
            Assert.True(Logged("falha do dispositivo " + pluginCondoId));
            Assert.Equal((int)EnumBiometryStatus.Done, (await StatusAsync(pluginCondoId)).BCD_STATUS_SYNC);
        }
    }
}
