/*
 * Runs the Foracesso plug-in through PluginHost against the central server fixture and a
 * ForacessoApi site kept in memory. Each test loads site data (locations, accepted cards, existing
 * visits), builds a condo with users, vehicles and access controls, and runs a full or partial
 * sync. It then inspects the visits held by the site, the access-point parameters stored on the
 * server, the sync logs and the condo's sync status. The constructor resets the site's locations
 * for each test, because the site is shared through the fixture's server.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CentralServerStandIn;
using Module.Common.NorviLio;
using Newtonsoft.Json.Linq;
using Program.Tests.Server;
using Program.Tests.WAccess;
using Win.Common.Model;
using Xunit;

namespace Program.Tests.Foracesso
{
    /// <summary>The Foracesso plug-in (NorviLio.Foracesso) against the central server and Foracesso stand-ins.</summary>
    [Collection("CentralServer")]
    public class ForacessoSyncTests
    {
        /// <summary>
        /// Plug-in id under which the condo is created and under which its access-point parameters
        /// are stored.
        /// </summary>
        private const string ForacessoPlugin = "p0000000-0000-0000-0000-000000000008";
        /// <summary>
        /// ROL_ID given to users who must be sent as visitors.
        /// </summary>
        private const string VisitorRole = "e33a7895-2513-11e7-a05c-6c0b8496fd45";
        private readonly CentralServerFixture _central;

        public ForacessoSyncTests(CentralServerFixture central)
        {
            _central = central;
            // xUnit builds a new instance for each test, so every test starts with the same two
            // locations on the site.
            Site.Load(JObject.FromObject(new { locais = new[] { new { loca_ID = 1, loca_NOME = "Portaria" }, new { loca_ID = 2, loca_NOME = "Garagem" } } }));
        }

        private ForacessoApi Site => _central.Server.Foracesso;

        private static string Id() => Guid.NewGuid().ToString();

        /// <summary>
        /// Builds a user's extendedParamUserItems, one entry per location id in BEU_VALUE_2.
        /// </summary>
        private static object[] Locais(params string[] ids) => ids.Select(id => new { BEU_VALUE_2 = id }).ToArray();

        private Task<PluginHost> CondoAsync(object users, object vehicles = null, object accessControls = null) =>
            PluginHost.NewAsync(_central, ForacessoPlugin, ForacessoApi.Prefix, Site.User, Site.Password, users, vehicles, accessControls);

        /// <summary>
        /// Returns null when the site holds no visit under the given hash, so the tests can assert
        /// that a user was not sent.
        /// </summary>
        private JObject Visit(string hashId) => Site.Visitas.TryGetValue(hashId, out var visit) ? visit : null;

        /// <summary>
        /// The access points of one condo and plug-in, read straight from the server's
        /// biometryextendedparam records.
        /// </summary>
        private JObject[] AccessPoints(PluginHost host) => _central.Server.Records("biometryextendedparam")
            .Where(p => (string)p["CON_ID"] == host.ConId && (string)p["BPN_ID"] == ForacessoPlugin).ToArray();

        [Fact]
        public async Task Sync_MirrorsAccessPointsSendsVisitorsAndLogsRefusedCards()
        {
            string resident = Id(), nullRole = Id(), visitor = Id(), guest = Id(), authorized = Id(), badPoint = Id(), other = Id();
            // The cards are the ones the site accepts. The existing visit already holds one of
            // them under another hash, to test a card taken from that visit.
            Site.Load(JObject.FromObject(new
            {
                cartoes = new[] { "6101", "6102", "6104", "6106" },
                visitas = new[] { new { hashID = other, nome = "Outro", identificacao = "6102", localAcesso = new[] { 1 } } },
            }));
            // The users cover the cases a full sync must tell apart: no role, a resident, a
            // visitor with a CGV_ID and one non-numeric location, a guest whose card another visit
            // holds, a user whose card is not accepted, and a visitor whose only location the site
            // lacks. The vehicle has no location.
            var host = await CondoAsync(new object[]
            {
                new { USR_ID = nullRole, USR_FIRSTNAME = "Sem Papel", USR_TAG = "6106", extendedParamUserItems = Locais("1") },
                new { USR_ID = resident, USR_FIRSTNAME = "Rui", USR_TAG = "6106", ROL_NAME = "Morador", UST_NAME = "Morador", extendedParamUserItems = Locais("1") },
                new { USR_ID = visitor, CGV_ID = "cgv-" + visitor, USR_FIRSTNAME = "Vera", USR_TAG = "6101", ROL_ID = VisitorRole, extendedParamUserItems = Locais("1", "2", "x") },
                new { USR_ID = guest, USR_FIRSTNAME = "Gil", USR_TAG = "6102", ROL_NAME = "Guest", UST_NAME = "Convidado", extendedParamUserItems = Locais("1") },
                new { USR_ID = authorized, USR_FIRSTNAME = "Ari", USR_TAG = "6103", ROL_NAME = "Prestador", UST_NAME = "Pessoa Autorizada", extendedParamUserItems = Locais("1") },
                new { USR_ID = badPoint, USR_FIRSTNAME = "Bia", USR_TAG = "6104", ROL_ID = VisitorRole, extendedParamUserItems = Locais("9") },
            }, new[] { new { VEH_ID = Id(), VEH_LICENSEPLATE = "FOR1A23", VEH_TAG = "6105", VEH_ACTIVE = "Y" } },
            new[] { new { ACC_ID = Id(), USR_ID = visitor, GAC_DATEENTRY = new DateTime(2030, 1, 5), GAC_DATEEXIT = new DateTime(2030, 1, 10) } });
            // A stale Locais parameter is stored before the sync, so the check below shows that
            // the sync replaces the condo's access points instead of adding to them.
            _central.Server.Save("biometryextendedparam", JObject.FromObject(new { CON_ID = host.ConId, BPN_ID = ForacessoPlugin, BEP_TYPE = "Locais", BEP_VALUE_1 = "Antigo", BEP_VALUE_2 = "7" }));

            await host.SyncAsync();

            // Only the site's two locations remain, each with its name in BEP_VALUE_1 and its id
            // in BEP_VALUE_2, in the site's order.
            Assert.Equal(new[] { "Locais Portaria 1", "Locais Garagem 2" }, AccessPoints(host).Select(p => $"{p["BEP_TYPE"]} {p["BEP_VALUE_1"]} {p["BEP_VALUE_2"]}"));
            // A visitor with a CGV_ID is sent under that id, not under its USR_ID.
            var sent = Visit("cgv-" + visitor);
            // The validity is the date part of the access control's exit, the later of its two
            // dates.
            Assert.Equal(("Vera", "6101", "2030-01-10"), ((string)sent["nome"], (string)sent["identificacao"], (string)sent["validade"]));
            // The non-numeric location is dropped, leaving only the two locations that exist on
            // the site.
            Assert.Equal(new[] { "1", "2" }, sent["localAcesso"].Values<string>());
            Assert.Equal("6102", (string)Visit(guest)["identificacao"]);
            // Sending the guest moved the card, and the older visit keeps no card.
            Assert.Null((string)Visit(other)["identificacao"]);
            // None of these four users is sent: no role, a resident, a card the site does not
            // accept, or a location missing from the site.
            Assert.All(new[] { nullRole, resident, authorized, badPoint }, id => Assert.Null(Visit(id)));
            // Logs are fetched by these prefixes; each refused or moved case must leave its own
            // entry.
            var logs = await host.LogsAsync("Cartão 6102 estava associado", "Cartão 6103 INVÁLIDO", "[tag 6104] não foi inserido", "Local de Acesso para o usuário FOR1A23");
            Assert.Contains(logs, l => (int)l["BLG_TYPE"] == (int)EnumBiometryLog.Alert && ((string)l["BLG_DESC"]).StartsWith("Cartão 6102 estava associado a outro usuário"));
            Assert.Contains(logs, l => (int)l["BLG_TYPE"] == (int)EnumBiometryLog.Alert && ((string)l["BLG_DESC"]).StartsWith("Cartão 6103 INVÁLIDO"));
            // Only the user whose location is missing is logged as an error; the other cases are
            // alerts.
            Assert.Contains(logs, l => (int)l["BLG_TYPE"] == (int)EnumBiometryLog.Error && ((string)l["BLG_DESC"]).Contains("[tag 6104] não foi inserido"));
            Assert.Contains(logs, l => (int)l["BLG_TYPE"] == (int)EnumBiometryLog.Alert && ((string)l["BLG_DESC"]).EndsWith("Local de Acesso para o usuário FOR1A23"));
            // No general integration error may be logged, so the refused cases did not stop the
            // sync, and the status below still ends as Done.
            Assert.DoesNotContain(logs, l => ((string)l["BLG_DESC"]).StartsWith("Erro na intregração"));
            Assert.Equal((int)EnumBiometryStatus.Done, (int)host.BiometryCondo["BCD_STATUS_SYNC"]);
        }

        [Fact]
        public async Task Tags_AreReducedToDigitsAndValidityIsTheLatestEntryOrExit()
        {
            string late = Id(), none = Id();
            Site.Load(JObject.FromObject(new { cartoes = new[] { "6201", "6202" } }));
            var host = await CondoAsync(new[]
            {
                new { USR_ID = late, USR_FIRSTNAME = "Lia", USR_TAG = "62-01", ROL_ID = VisitorRole, extendedParamUserItems = Locais("2") },
                new { USR_ID = none, USR_FIRSTNAME = "Noé", USR_TAG = "abc,6202", ROL_ID = VisitorRole, extendedParamUserItems = Locais("2") },
            }, null, new[]
            {
                new { ACC_ID = Id(), USR_ID = late, GAC_DATEENTRY = (DateTime?)new DateTime(2030, 2, 1), GAC_DATEEXIT = (DateTime?)null },
                new { ACC_ID = Id(), USR_ID = late, GAC_DATEENTRY = (DateTime?)null, GAC_DATEEXIT = (DateTime?)new DateTime(2030, 1, 20) },
            });

            await host.SyncAsync();

            Assert.Equal(("6201", "2030-02-01"), ((string)Visit(late)["identificacao"], (string)Visit(late)["validade"]));
            // A visitor with no access control is still sent, but with a null validity.
            Assert.Equal(("6202", null), ((string)Visit(none)["identificacao"], (string)Visit(none)["validade"]));
            // Cleaned tags and missing dates leave no log entry.
            Assert.Empty(await host.LogsAsync());
        }

        [Fact]
        public async Task PartialSync_SendsTheNamedUsersAndLeavesTheAccessPoints()
        {
            string named = Id(), left = Id();
            Site.Load(JObject.FromObject(new { cartoes = new[] { "6301", "6302" } }));
            var host = await CondoAsync(new[]
            {
                new { USR_ID = named, USR_FIRSTNAME = "Nara", USR_TAG = "6301", ROL_ID = VisitorRole, extendedParamUserItems = Locais("1") },
                new { USR_ID = left, USR_FIRSTNAME = "Leo", USR_TAG = "6302", ROL_ID = VisitorRole, extendedParamUserItems = Locais("1") },
            });

            // The payload names one user, so only that user is sent.
            await host.SyncAsync(new object[] { new Payload { UserID = named } });

            Assert.NotNull(Visit(named));
            Assert.Null(Visit(left));
            // A partial sync does not mirror the site's locations, so the condo has no
            // access-point parameters.
            Assert.Empty(AccessPoints(host));
        }
    }
}
