/*
 * Signs in through MainForm twice. The first try points the API endpoint at an unreachable
 * address, which must fail with a message and leave the panel buttons disabled. The second try
 * uses the fixture's URL and must choose the condo. The test then opens the biometry and print
 * panels as tabs, closes the selected one, and checks that Refresh picks up a plug-in added on the
 * server after the panel loaded. The endpoint and the selected condo are static shared state, so
 * the endpoint is always put back to the fixture's URL.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Module.Common.NorviLio;
using Program.Tests.Server;
using Win.Common;
using Win.Common.API;
using Win.MDIClient;
using Win.MDIClient.Controls;
using Xunit;
using static Program.Tests.Desktop.DesktopUi;

namespace Program.Tests.Desktop
{
    /// <summary>The desktop's start (job 13) through MainForm, against the central server stand-in.</summary>
    [Collection("CentralServer")]
    public class DesktopStartTests
    {
        private readonly CentralServerFixture _central;

        public DesktopStartTests(CentralServerFixture central) => _central = central;

        [Fact]
        public async Task SignIn_FailsWhileTheServerIsDown_ThenChoosesTheCondoOpensRefreshesAndClosesThePanels()
        {
            using (var ui = new DesktopUi(() => new MainForm()))
            {
                var form = ui.Form;
                var tabs = Field<TabControl>(form, "tabPanels");
                ui.Run(() => { Field<TextBox>(form, "txtUser").Text = "sindico"; Field<TextBox>(form, "txtPassword").Text = "sindico123"; });
                // The selected condo is cleared first, so its value after sign-in can only come
                // from this test's login.
                WinAppContext.SelectedCondoId = null;

                // The finally block puts the fixture's URL back even if the wait times out, so the
                // second login and the other tests in the collection reach the server.
                APIResource.EndpointUrl = "http://127.0.0.1:9/";
                try
                {
                    ui.Click(Field<Button>(form, "btnLogin"));
                    // Exactly one message must be shown; the assertions below read it as the only
                    // entry.
                    ui.Until(() => ui.Messages.Length == 1, "falha de autenticação");
                }
                finally
                {
                    APIResource.EndpointUrl = _central.Server.Url;
                }
                Assert.StartsWith("Erro: Falha ao autenticar", ui.Messages[0]);
                // A failed sign-in must leave the biometry button disabled, since it is enabled
                // only once a condo is chosen.
                Assert.False(ui.Run(() => Field<Button>(form, "btnBiometry").Enabled));

                ui.Click(Field<Button>(form, "btnLogin"));
                ui.Until(() => Field<Button>(form, "btnBiometry").Enabled, "condomínio escolhido");
                Assert.Equal(CentralServerFixture.ConId, WinAppContext.SelectedCondoId);
                Assert.Equal("Condomínio Jardim das Flores", ui.Run(() => ((CondoItem)Field<ComboBox>(form, "cboCondo").SelectedItem).Name));

                ui.Click(Field<Button>(form, "btnBiometry"));
                // Opening a second panel adds a second tab and selects it, which is why the print
                // panel is expected as the selected tab.
                ui.Click(Field<Button>(form, "btnPrint"));
                // The biometry panel loads on its own, so the test waits until it is enabled and
                // has its plug-in list.
                ui.Until(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Controls[0]).OfType<BiometryControl>().Any(b => b.Enabled && b.BiometryPluginCondo != null), "painel de biometria");
                Assert.Equal(new[] { "Biometria", "Impressão" }, ui.Run(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                Assert.IsType<PrintConfigControl>(ui.Run(() => tabs.SelectedTab.Controls[0]));

                // Close removes only the selected tab, the print panel, and leaves biometry open
                // and selected for the refresh below.
                ui.Click(Field<Button>(form, "btnClose"));
                Assert.Equal(new[] { "Biometria" }, ui.Run(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));

                // Saved straight on the server, so the open panel can only learn of it through
                // Refresh.
                var added = (await _central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = CentralServerFixture.ConId, BPC_DESCRIPTION = "Adicionado no servidor", BPN_ID = "p0000000-0000-0000-0000-000000000001" })).BPC_ID;
                var biometry = ui.Run(() => (BiometryControl)tabs.SelectedTab.Controls[0]);
                ui.Click(Field<Button>(form, "btnRefresh"));
                ui.Until(() => biometry.Enabled && biometry.BiometryPluginCondo.Any(p => p.BPC_ID == added), "configuração nova após Atualizar");
                // Still only the first sign-in error, so neither the successful login nor Refresh
                // showed a message.
                Assert.Single(ui.Messages);
            }
        }
    }
}
