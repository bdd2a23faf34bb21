/*
 * Drives the biometry panel through its buttons and grid rows, then checks what the central server
 * fixture stored. Each test opens the panel with Open, which waits for the plug-in list to load.
 * Rows are changed as a user would change them: Row focuses the grid row and returns its object. A
 * save button is clicked, the test waits for the panel to be enabled again, and then the records
 * are read back through the API clients on the fixture's ticket. The tests cover database and API
 * connections, plug-ins and their general parameters, and the sync status labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Module.Common;
using Module.Common.NorviLio;
using NorviLio;
using Program.Tests.Server;
using Win.MDIClient;
using Win.MDIClient.Controls;
using Xunit;
using static Program.Tests.Desktop.DesktopUi;

namespace Program.Tests.Desktop
{
    /// <summary>The Biometry panel (jobs 14 to 16) through its own handlers, against the central server stand-in.</summary>
    [Collection("CentralServer")]
    public class BiometryPanelTests : CondoPanelTests
    {
        /// <summary>
        /// Plug-in id used for new plug-ins and their extended parameters; the saved-plug-in test
        /// shows that the server gives it the NorviLioVIRDI type.
        /// </summary>
        private const string Virdi = "p0000000-0000-0000-0000-000000000001";

        public BiometryPanelTests(CentralServerFixture central) : base(central)
        {
        }

        /// <summary>
        /// Every test starts here, so it never begins before the plug-in list is loaded. The HVX
        /// and Siscond types must both be present; other types may appear too.
        /// </summary>
        private static DesktopUi Open(out BiometryControl panel)
        {
            var ui = Panel(out panel);
            var p = panel;
            ui.Until(() => p.Plugins != null, "plug-ins carregados");
            Assert.Superset(new HashSet<EnumBiometryPluginType> { EnumBiometryPluginType.HVX, EnumBiometryPluginType.Siscond },
                ui.Run(() => new HashSet<EnumBiometryPluginType>(p.Plugins.Select(b => (EnumBiometryPluginType)b.BPN_TYPE))));
            return ui;
        }

        /// <summary>The grid's row that the user sees and edits, focused as a click on it does.</summary>
        internal static T Row<T>(DesktopUi ui, GridView view, Func<T, bool> match) => ui.Run(() =>
        {
            // Scans row handles 0 to 999 and focuses the first whose row is a T matching the
            // predicate. If no row in that range matches, First throws and the test fails here.
            view.FocusedRowHandle = Enumerable.Range(0, 1000).First(h => view.GetRow(h) is T row && match(row));
            // Reads the row back through the focused handle, so changes to the returned object
            // change the object that row is bound to.
            return (T)view.GetRow(view.FocusedRowHandle);
        });

        [Fact]
        public async Task Connections_DatabaseAndApi_AreAddedEditedSavedAndRemoved_AndADatabaseWithoutUserIsRefused()
        {
            // Server-side client on the fixture's ticket, used to check what the panel really
            // stored and not what it shows.
            var api = new ApiDBConfgClient(_central.Ticket);
            using (var ui = Open(out var panel))
            {
                ui.Click(Field<Control>(panel, "btnNewDBConfgClient"));
                // The new row is appended to the end of DBConfgClient. It gets a description and
                // server but no user, so the first save must be refused.
                ui.Run(() => { var row = panel.DBConfgClient.Last(); row.BCC_DESCRIPTION = "Banco da portaria"; row.BCC_SERVER = "127.0.0.1"; });
                ui.Click(Field<Control>(panel, "btnSaveDBConfgClient"));
                ui.Until(() => panel.Enabled, "salvo");
                // The refusal is checked twice: the panel warns with the connection's description,
                // and the server holds no record with that description.
                Assert.Contains("Aviso: Informe o nome do usuário de acesso ao banco de dados \"Banco da portaria\"", ui.Messages);
                Assert.DoesNotContain(await api.GetDBConfiClientAsync(ConId), c => c.BCC_DESCRIPTION == "Banco da portaria");

                var dbView = Field<GridView>(panel, "viewDataDBConfgClient");
                // The same unsaved row is found again in the grid and given a user, so the next
                // save succeeds.
                Row<BiometryDBConfgClient>(ui, dbView, c => c.BCC_DESCRIPTION == "Banco da portaria").BCC_USER = "sa";
                ui.Click(Field<Control>(panel, "btnSaveDBConfgClient"));
                ui.Until(() => panel.Enabled, "salvo");
                // This change is never followed by a click on the database save button. It is
                // saved only because the API save below also stores pending database rows, as the
                // later check on BCC_USER shows.
                Row<BiometryDBConfgClient>(ui, dbView, c => c.BCC_DESCRIPTION == "Banco da portaria").BCC_USER = "portaria";
                ui.Click(Field<Control>(panel, "btnNewAPIConfgClient"));
                // API connections are appended to the same DBConfgClient list as database ones;
                // what tells them apart on the server is the Type checked below.
                ui.Run(() => { var row = panel.DBConfgClient.Last(); row.BCC_DESCRIPTION = "API da portaria"; row.BCC_SERVER = "http://127.0.0.1:5001"; });
                ui.Click(Field<Control>(panel, "btnSaveAPIConfgClient"));
                ui.Until(() => panel.Enabled, "salvo");

                var stored = await api.GetDBConfiClientAsync(ConId);
                var db = Assert.Single(stored, c => c.BCC_DESCRIPTION == "Banco da portaria");
                // The database row carries the second user and was stored with Type 1 and provider
                // 7.
                Assert.Equal(("portaria", 1, 7), (db.BCC_USER, db.Type, db.BCC_PROVIDER));
                var web = Assert.Single(stored, c => c.BCC_DESCRIPTION == "API da portaria");
                Assert.Equal(("http://127.0.0.1:5001", 2), (web.BCC_SERVER, web.Type));

                // Removal works on the focused row, so each row is focused in its own grid before
                // its remove button is clicked.
                Row<BiometryDBConfgClient>(ui, dbView, c => c.BCC_ID == db.BCC_ID);
                ui.Click(Field<Control>(panel, "btnRemoveDBConfgClient"));
                ui.Until(() => !panel.DBConfgClient.Any(c => c.BCC_ID == db.BCC_ID), "banco removido");
                // The API row is looked up in the API grid's view, but the wait below still reads
                // the shared DBConfgClient list.
                Row<BiometryDBConfgClient>(ui, Field<GridView>(panel, "viewDataAPIConfigClient"), c => c.BCC_ID == web.BCC_ID);
                ui.Click(Field<Control>(panel, "btnRemoveAPIConfgClient"));
                ui.Until(() => !panel.DBConfgClient.Any(c => c.BCC_ID == web.BCC_ID), "API removida");
                Assert.DoesNotContain(await api.GetDBConfiClientAsync(ConId), c => c.BCC_ID == db.BCC_ID || c.BCC_ID == web.BCC_ID);
            }
        }

        [Fact]
        public async Task PlugIns_AreAddedEditedSavedAndRemoved_WithTheirGeneralParameters()
        {
            var plugins = new ApiPluginCondo(_central.Ticket);
            // The connection is created straight through the API, so the new plug-in can point at
            // it by BCC_ID without going through the connection grid.
            var config = await new ApiDBConfgClient(_central.Ticket).PostDBConfiClientAsync(new BiometryDBConfgClient { CON_ID = ConId, BCC_DESCRIPTION = "Banco Virdi", BCC_SERVER = "127.0.0.1", BCC_USER = "sa", Type = 1 });
            using (var ui = Open(out var panel))
            {
                var view = Field<GridView>(panel, "viewDataPluginCondo");
                ui.Click(Field<Control>(panel, "btnNewPluginCondo"));
                // A new plug-in row is appended last in BiometryPluginCondo and filled in with a
                // description, the plug-in id and the connection.
                ui.Run(() => { var row = panel.BiometryPluginCondo.Last(); row.BPC_DESCRIPTION = "Catraca"; row.BPN_ID = Virdi; row.BCC_ID = config.BCC_ID; });
                ui.Click(Field<Control>(panel, "btnSavePluginCondo"));
                ui.Until(() => panel.Enabled, "salvo");
                // Single also proves that the save did not duplicate the row under the same
                // description.
                var saved = ui.Run(() => panel.BiometryPluginCondo.Single(p => p.BPC_DESCRIPTION == "Catraca"));
                Assert.Contains("Aviso: Informações salvas para \"Catraca\"", ui.Messages);

                // Renaming through the focused row and saving again must update the same BPC_ID,
                // not add a record.
                Row<BiometryPluginCondo>(ui, view, p => p.BPC_ID == saved.BPC_ID).BPC_DESCRIPTION = "Catraca bloco A";
                ui.Click(Field<Control>(panel, "btnSavePluginCondo"));
                ui.Until(() => panel.Enabled, "salvo");
                var stored = Assert.Single(await plugins.GetPluginCondoAsync(ConId), p => p.BPC_ID == saved.BPC_ID);
                // BPN_TYPE was never set on the row; the stored value is derived from BPN_ID.
                Assert.Equal(("Catraca bloco A", (int)EnumBiometryPluginType.NorviLioVIRDI, config.BCC_ID), (stored.BPC_DESCRIPTION, stored.BPN_TYPE, stored.BCC_ID));

                // "Parâmetros Gerais" of the chosen plug-in: a parameter added, saved and removed.
                Row<BiometryPluginCondo>(ui, view, p => p.BPC_ID == saved.BPC_ID);
                // The button is posted rather than clicked, and the test then waits on its own for
                // the parameters form to be open, visible and enabled.
                ui.Post(Field<Control>(panel, "btnGeneralParameters"));
                ui.Until(() => Application.OpenForms.OfType<AditionalParametersForm>().Any(f => f.Visible && f.Enabled), "parâmetros gerais");
                var form = ui.Run(() => Application.OpenForms.OfType<AditionalParametersForm>().Single());
                // The form's private _params list is read directly, so its items can be edited and
                // counted without going through the grid.
                var items = Field<System.ComponentModel.BindingList<ExtendedParamItem>>(form, "_params");
                ui.Click(Field<Button>(form, "btnNew"));
                // The new parameter is the only item, at index 0.
                ui.Run(() => { items[0].BEP_TYPE = "Local"; items[0].BEP_VALUE_1 = "Portaria"; });
                ui.Click(Field<Button>(form, "btnSave"));
                // A BEP_ID on the item shows that the save went through on the server. The count
                // of 1 shows that saving did not add a second item.
                ui.Until(() => form.Enabled && items.Count == 1 && items[0].BEP_ID != null, "parâmetro salvo");
                Assert.Contains(await new ApiBiometryExtendedParam(_central.Ticket).GetExtendedParams(ConId, Virdi), p => p.BEP_VALUE_1 == "Portaria");
                // The first cell is made current so that Remove targets the saved parameter.
                ui.Run(() => { var grid = Field<DataGridView>(form, "gridParams"); grid.CurrentCell = grid.Rows[0].Cells[0]; });
                ui.Click(Field<Button>(form, "btnRemove"));
                ui.Until(() => items.Count == 0, "parâmetro removido");
                Assert.DoesNotContain(await new ApiBiometryExtendedParam(_central.Ticket).GetExtendedParams(ConId, Virdi), p => p.BEP_VALUE_1 == "Portaria");
                // The form is closed before the panel is used again.
                ui.Run(() => form.Close());

                Row<BiometryPluginCondo>(ui, view, p => p.BPC_ID == saved.BPC_ID);
                ui.Click(Field<Control>(panel, "btnRemovePluginCondo"));
                // Success of the removal is seen only through the panel's message; the server
                // check follows.
                ui.Until(() => ui.Messages.Contains("Aviso: Informações removidas"), "plug-in removido");
                Assert.DoesNotContain(await plugins.GetPluginCondoAsync(ConId), p => p.BPC_ID == saved.BPC_ID);
            }
        }

        [Fact]
        public async Task Status_OfTheChosenPlugIn_ShowsTheSyncInProgressAndThenItsLastDate()
        {
            // A plug-in with its own connection is saved directly, and its biometry condo record
            // is then fetched and set to InProgress before the panel opens.
            var pluginCondo = await _central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = ConId, BPC_DESCRIPTION = "Status da catraca", BPN_ID = Virdi },
                new BiometryDBConfgClient { BCC_DESCRIPTION = "Status da catraca", BCC_SERVER = "127.0.0.1", Type = 1 });
            var condos = new ApiBiometryCondo(_central.Ticket);
            var condo = await condos.GetBiometryCondoAsync(ConId, pluginCondo.BPC_ID);
            condo.BCD_STATUS_SYNC = (int)EnumBiometryStatus.InProgress;
            await condos.PostBiometryCondoAsync(condo);
            using (var ui = Open(out var panel))
            {
                var lookup = Field<LookUpEdit>(panel, "lookupPluginCondo");
                string Label(string name) => Field<LabelControl>(panel, name).Text;
                // Choosing the plug-in in the lookup is what loads both status labels.
                ui.Run(() => lookup.EditValue = pluginCondo.BPC_ID);
                ui.Until(() => Label("lblStatusSync") == "Em andamento", "status em andamento");
                // While no sync has finished, the last-date label shows its no-update text.
                Assert.Equal("Nenhuma atualização realizada", ui.Run(() => Label("lblLastDateSync")));

                condo.BCD_STATUS_SYNC = (int)EnumBiometryStatus.Done;
                var done = await condos.PostBiometryCondoAsync(condo);
                // The lookup's second button is pressed through its handler so the panel reloads
                // the status after the server record was set to Done.
                ui.Handler(panel, "lookupPluginCondo_ButtonClick", lookup, new ButtonPressedEventArgs(lookup.Properties.Buttons[1]));
                ui.Until(() => Label("lblStatusSync") == "Aguardando novos dados", "status concluído");
                // The expected text is built from the date the server returned for the post,
                // converted to local time: the long date, then the word às, then the short time.
                var last = done.BCD_LAST_DATE_SYNC.Value.ToLocalTime();
                Assert.Equal($"{last.ToLongDateString()} às {last.ToShortTimeString()}", ui.Run(() => Label("lblLastDateSync")));
            }
        }
    }
}
