using System;
using System.Linq;
using System.Threading.Tasks;
using CentralServerStandIn;
using Module.Common.NorviLio;
using Program.Tests.Server;
using WAccessAPI.Models;
using Xunit;

namespace Program.Tests.WAccess
{
    /// <summary>The W-Access plug-in (NorviLio.WAccess) against the central server and W-Access stand-ins.</summary>
    [Collection("CentralServer")]
    public class WAccessSyncTests
    {
        private const string WAccessPlugin = "p0000000-0000-0000-0000-000000000007";
        private readonly CentralServerFixture _central;

        public WAccessSyncTests(CentralServerFixture central) => _central = central;

        private WAccessApi Site => _central.Server.WAccess;

        private static string Id() => Guid.NewGuid().ToString();

        private Task<PluginHost> CondoAsync(object users, object vehicles = null) =>
            PluginHost.NewAsync(_central, WAccessPlugin, WAccessApi.Prefix, Site.User, Site.Password, users, vehicles);

        /// <summary>A cardholder already on the site for a user of the central data.</summary>
        private Cardholder Existing(string usrId, string firstName, params long[] cardNumbers)
        {
            var holder = new Cardholder { FirstName = firstName, CHType = 1, IdNumber = BiometryUtils.GetHashCodeUser(null, usrId, 20), AuxText10 = usrId };
            Site.Load(new[] { holder }, null);
            Site.Load(null, cardNumbers.Select(n => new Card { CardNumber = n, ClearCode = n.ToString(), CHID = holder.CHID }));
            return holder;
        }

        private void Cards(params long[] cardNumbers) =>
            Site.Load(null, cardNumbers.Select(n => new Card { CardNumber = n, ClearCode = n.ToString() }));

        private Cardholder Holder(string usrId) => Site.Cardholders.SingleOrDefault(c => c.AuxText10 == usrId);

        private int? HolderOf(long cardNumber) => Site.Cards.Single(c => c.CardNumber == cardNumber).CHID;

        [Fact]
        public async Task Sync_InsertsUpdatesAndRemovesCardholdersAndMovesTheirCards()
        {
            string ana = Id(), bruno = Id(), carla = Id(), semNome = Id(), carro = Id();
            var oldBruno = Existing(bruno, "Bruno Antigo", 5105);
            Existing(carla, "Carla", 5106);
            Cards(5101, 5102, 5103, 5104);
            var host = await CondoAsync(new[]
            {
                new { USR_ID = ana, USR_FIRSTNAME = "Ana", USR_LASTNAME = "Lima", USR_ACTIVE = "Y", USR_TAG = "5101", UST_ID = "1" },
                new { USR_ID = bruno, USR_FIRSTNAME = "Bruno", USR_LASTNAME = "Costa", USR_ACTIVE = "Y", USR_TAG = "5102,5103", UST_ID = "1" },
                new { USR_ID = carla, USR_FIRSTNAME = "Carla", USR_LASTNAME = "Dias", USR_ACTIVE = "N", USR_TAG = "5106", UST_ID = "1" },
                new { USR_ID = semNome, USR_FIRSTNAME = (string)null, USR_LASTNAME = "Sem Nome", USR_ACTIVE = "Y", USR_TAG = "", UST_ID = "1" },
            }, new[] { new { VEH_ID = carro, VEH_LICENSEPLATE = "WAC1A23", VEH_TAG = "5104", VEH_ACTIVE = "Y" } });

            await host.SyncAsync();

            Assert.Equal(("Ana", (short)1), (Holder(ana).FirstName, Holder(ana).CHType));
            Assert.Equal(Holder(ana).CHID, HolderOf(5101));
            Assert.Equal(("WAC1A23", (short)4), (Holder(carro).FirstName, Holder(carro).CHType));
            Assert.Equal(Holder(carro).CHID, HolderOf(5104));
            Assert.Equal((oldBruno.CHID, "Bruno", "Costa"), (Holder(bruno).CHID, Holder(bruno).FirstName, Holder(bruno).LastName));
            Assert.Equal(new int?[] { oldBruno.CHID, oldBruno.CHID, null }, new[] { HolderOf(5102), HolderOf(5103), HolderOf(5105) });
            Assert.Null(Holder(carla));
            Assert.Null(HolderOf(5106));
            Assert.Null(Holder(semNome));
            var logs = await host.LogsAsync("400");
            Assert.Contains(logs, l => (int)l["BLG_TYPE"] == (int)EnumBiometryLog.Error && ((string)l["BLG_DESC"]).Contains("400"));
            Assert.Equal((int)EnumBiometryStatus.Done, (int)host.BiometryCondo["BCD_STATUS_SYNC"]);
            Assert.NotNull((DateTime?)host.BiometryCondo["BCD_START_SYNC"]);
        }

        [Fact]
        public async Task Matching_IsByTheUserHashOnlyAndAnUnknownInactiveUserIsPassedOver()
        {
            string biometric = Id(), otherKey = Id(), neverSent = Id();
            var byBioRef = new Cardholder { FirstName = "Denise", CHType = 1, IdNumber = "CNTT_77" };
            var byUsrIdOnly = new Cardholder { FirstName = "Eva", CHType = 1, IdNumber = "outra-chave", AuxText10 = otherKey };
            Site.Load(new[] { byBioRef, byUsrIdOnly }, null);
            var host = await CondoAsync(new[]
            {
                new { USR_ID = biometric, USR_BIOIDREF = "77", USR_FIRSTNAME = "Denise", USR_LASTNAME = "Reis", USR_ACTIVE = "Y" },
                new { USR_ID = otherKey, USR_BIOIDREF = (string)null, USR_FIRSTNAME = "Eva", USR_LASTNAME = "Nova", USR_ACTIVE = "Y" },
                new { USR_ID = neverSent, USR_BIOIDREF = (string)null, USR_FIRSTNAME = "Fábio", USR_LASTNAME = "Inativo", USR_ACTIVE = "N" },
            });

            await host.SyncAsync();

            Assert.Equal((byBioRef.CHID, "Reis"), (Holder(biometric).CHID, Holder(biometric).LastName));
            Assert.Equal(new[] { "Eva", "Eva Nova" }, Site.Cardholders.Where(c => c.AuxText10 == otherKey).Select(c => (c.FirstName + " " + c.LastName).Trim()));
            Assert.Null(Holder(neverSent));
            Assert.Empty(await host.LogsAsync());
        }

        [Fact]
        public async Task Tags_ACardMovesToItsNewHolderUnknownTagsAreSkippedNoTagKeepsTheCardsAndPaddedTagsMatch()
        {
            string xavier = Id(), yara = Id(), zeca = Id();
            var oldXavier = Existing(xavier, "Xavier", 5201, 5202);
            var oldZeca = Existing(zeca, "Zeca", 5203, 5204);
            var host = await CondoAsync(new[]
            {
                new { USR_ID = xavier, USR_FIRSTNAME = "Xavier", USR_ACTIVE = "Y", USR_TAG = "" },
                new { USR_ID = yara, USR_FIRSTNAME = "Yara", USR_ACTIVE = "Y", USR_TAG = "5201,abc,5299" },
                new { USR_ID = zeca, USR_FIRSTNAME = "Zeca", USR_ACTIVE = "Y", USR_TAG = "5203, 05204" },
            });

            await host.SyncAsync();

            Assert.Equal(Holder(yara).CHID, HolderOf(5201));
            Assert.Equal(oldXavier.CHID, HolderOf(5202));
            Assert.Single(Site.Cards, c => c.CHID == Holder(yara).CHID);
            Assert.Equal(new int?[] { oldZeca.CHID, oldZeca.CHID }, new[] { HolderOf(5203), HolderOf(5204) });
            Assert.Empty(await host.LogsAsync());
        }
    }
}
