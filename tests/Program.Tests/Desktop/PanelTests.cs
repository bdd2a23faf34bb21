/*
 * Runs against both BiometryControl and PrintConfigControl, the parts those panels share, plus the
 * print panel's printer list. For the service tests, a stub sc directory is placed first on PATH,
 * so the panel's service calls run the stub; the test reads the status label after each button.
 * Other tests check the warning when no configuration is chosen, and logs posted on the server
 * appearing in the logs grid. Printer rows follow the same focus, edit, save and wait steps as the
 * biometry tests, using BiometryPanelTests.Row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Module.Common;
using Module.Common.NorviLio;
using NorviLio;
using Program.Tests.Server;
using Win.Common.API;
using Win.MDIClient.Controls;
using Xunit;
using static Program.Tests.Desktop.DesktopUi;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The Print panel (job 18) and what both panels share: the service of the chosen
    /// configuration through sc (jobs 17, 18) and the logs tab (job 19).
    /// </summary>
    [Collection("CentralServer")]
    public class PanelTests : CondoPanelTests
    {
        /// <summary>
        /// Plug-in id for printers; a printer saved with it is stored with BPN_TYPE 100.
        /// </summary>
        private const string Brother = "p0000000-0000-0000-0000-000000000100";

        public PanelTests(CentralServerFixture central) : base(central)
        {
        }

        [Fact]
        public async Task Printers_AreAddedEditedSavedAndRemoved()
        {
            var plugins = new ApiPluginCondo(_central.Ticket);
            using (var ui = Panel(out PrintConfigControl panel))
            {
                var view = Field<GridView>(panel, "viewDataPluginCondo");
                // The print panel's private plug-in list is read by field name, so the new row can
                // be filled in and found after saving.
                var printers = Field<List<BiometryPluginCondo>>(panel, "BiometryPluginCondo");
                ui.Click(Field<Control>(panel, "btnNewPluginCondo"));
                // Printers also need BPN_ID_AUX, which is checked after the rename to show it
                // survives a second save.
                ui.Run(() => { var row = printers.Last(); row.BPC_DESCRIPTION = "Etiquetas da portaria"; row.BPN_ID = Brother; row.BPN_ID_AUX = "p0000000-0000-0000-0000-000000000131"; });
                ui.Click(Field<Control>(panel, "btnSavePluginCondo"));
                ui.Until(() => panel.Enabled, "salvo");
                // Single fails if the save left the row out or stored it twice.
                var saved = ui.Run(() => printers.Single(p => p.BPC_DESCRIPTION == "Etiquetas da portaria"));

                BiometryPanelTests.Row<BiometryPluginCondo>(ui, view, p => p.BPC_ID == saved.BPC_ID).BPC_DESCRIPTION = "Etiquetas do bloco A";
                ui.Click(Field<Control>(panel, "btnSavePluginCondo"));
                ui.Until(() => panel.Enabled, "salvo");
                var stored = Assert.Single(await plugins.GetPluginCondoAsync(ConId), p => p.BPC_ID == saved.BPC_ID);
                Assert.Equal(("Etiquetas do bloco A", 100, "p0000000-0000-0000-0000-000000000131"), (stored.BPC_DESCRIPTION, stored.BPN_TYPE, stored.BPN_ID_AUX));

                BiometryPanelTests.Row<BiometryPluginCondo>(ui, view, p => p.BPC_ID == saved.BPC_ID);
                ui.Click(Field<Control>(panel, "btnRemovePluginCondo"));
                ui.Until(() => ui.Messages.Contains("Aviso: Informações removidas"), "impressora removida");
                Assert.DoesNotContain(await plugins.GetPluginCondoAsync(ConId), p => p.BPC_ID == saved.BPC_ID);
            }
        }

        [Theory]
        [InlineData(typeof(BiometryControl), "p0000000-0000-0000-0000-000000000001")]
        [InlineData(typeof(PrintConfigControl), Brother)]
        public async Task Service_OfTheChosenConfiguration_IsInstalledStartedStoppedAndRemovedThroughSc(Type panelType, string bpnId)
        {
            // The service name depends on the panel type, so the two theory cases use different
            // records and registry keys.
            var name = "Servico" + panelType.Name;
            var pluginCondo = await _central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = ConId, BPC_DESCRIPTION = name, BPN_ID = bpnId }, new BiometryDBConfgClient { BCC_DESCRIPTION = name, Type = 2 });
            var path = Environment.GetEnvironmentVariable("PATH");
            // The stub directory goes in front of the existing PATH with a colon separator, so its
            // sc is found before any other. PATH is restored in the finally block even when an
            // assertion fails.
            Environment.SetEnvironmentVariable("PATH", CentralServerFixture.Repository("stubs", "sc") + ":" + path);
            // SC_STATE_DIR is set to a fixed folder under the temp path.
            Environment.SetEnvironmentVariable("SC_STATE_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "program-sc-tests"));
            try
            {
                using (var ui = Panel(panelType, out var panel))
                {
                    var status = Field<LabelControl>(panel, "lblStatusService");
                    ui.Run(() => Field<LookUpEdit>(panel, "lookupPluginCondoSyncService").EditValue = pluginCondo.BPC_ID);
                    // The status is recorded once before any click, so the expected list begins
                    // with the not-installed text.
                    var seen = new List<string> { ui.Run(() => status.Text) };
                    foreach (var button in new[] { "btnInstallService", "btnStartService", "btnStopService", "btnRemoveService" })
                    {
                        ui.Click(Field<Control>(panel, button));
                        seen.Add(ui.Run(() => status.Text));
                        // Every status change must also set an image on the label, not just its
                        // text.
                        Assert.NotNull(ui.Run(() => status.ImageOptions.Image));
                        // Installing writes the chosen plug-in's BPC_ID to the PluginCondo value
                        // under the service name, which is checked right after the install click.
                        if (button == "btnInstallService")
                            Assert.Equal(pluginCondo.BPC_ID, Win.Common.Utils.GetValueRegisterKey(name, "PluginCondo"));
                    }
                    // Install, start, stop and remove must move the label through stopped,
                    // running, stopped and back to not installed.
                    Assert.Equal(new[] { "Serviço não instalado", "Serviço parado", "Serviço em execução", "Serviço parado", "Serviço não instalado" }, seen);
                    // Only install and remove show messages; start and stop change the label
                    // silently.
                    Assert.Equal(new[] { "Informação: Serviço configurado com sucesso", "Informação: Serviço removido com sucesso" }, ui.Messages);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Theory]
        [InlineData(typeof(BiometryControl))]
        [InlineData(typeof(PrintConfigControl))]
        public void Service_WithNoConfigurationChosen_IsNotReportedInstalledOrRemoved(Type panelType)
        {
            using (var ui = Panel(panelType, out var panel))
            {
                // A null EditValue means no configuration is chosen, which both service buttons
                // must refuse.
                ui.Run(() => Field<LookUpEdit>(panel, "lookupPluginCondoSyncService").EditValue = null);
                ui.Click(Field<Control>(panel, "btnInstallService"));
                ui.Click(Field<Control>(panel, "btnRemoveService"));
                // The last message is the warning, and no information message may appear, so
                // neither click reported success.
                Assert.Equal("Aviso: Escolha uma configuração", ui.Messages.Last());
                Assert.DoesNotContain(ui.Messages, m => m.StartsWith("Informação"));
            }
        }

        [Theory]
        [InlineData(typeof(BiometryControl))]
        [InlineData(typeof(PrintConfigControl))]
        public async Task Logs_OfTheCondo_AreShownFromTheServer(Type panelType)
        {
            var text = "Registro de " + panelType.Name;
            // The log is posted straight to the server before the panel opens, and the post must
            // report success.
            Assert.True(await new ApiBiometryLog(_central.Ticket).PostBiometryLogAsync(new BiometryLog { CON_ID = ConId, BLG_DESC = text, BLG_TYPE = (int)EnumBiometryLog.Error }));
            using (var ui = Panel(panelType, out var panel))
            {
                var grid = Field<DevExpress.XtraGrid.GridControl>(panel, "gcLogs");
                ui.Click(Field<Control>(panel, "btnRefreshLogs"));
                // The grid's data source must be the list returned by the server, with this log in
                // it and a BLG_DATE set, since the log was posted without one.
                ui.Until(() => grid.DataSource is List<BiometryLog> logs && logs.Any(l => l.BLG_DESC == text && l.BLG_DATE != null), "logs do condomínio");
            }
        }
    }
}
