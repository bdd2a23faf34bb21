using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Module.Common;
using Module.Common.NorviLio;
using NorviLio;
using Win.Common.Model.AccessControl;
using Xunit;

namespace Program.Tests.Server
{
    /// <summary>NorviLio's REST clients against the central server stand-in.</summary>
    [Collection("CentralServer")]
    public class NorviLioApiTests
    {
        private const string ConId = CentralServerFixture.ConId;
        private const string ControliD = "p0000000-0000-0000-0000-000000000101";
        private readonly CentralServerFixture _central;

        public NorviLioApiTests(CentralServerFixture central) => _central = central;

        private async Task<BiometryPluginCondo> NewPluginCondoAsync(string description)
        {
            return await _central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = ConId, BPC_DESCRIPTION = description, BPN_ID = ControliD, BPN_ID_AUX = "p0000000-0000-0000-0000-000000000130" },
                new BiometryDBConfgClient { BCC_DESCRIPTION = description, BCC_SERVER = "127.0.0.1", Type = 2 });
        }

        [Fact]
        public async Task Configurations_SavedAreListedWithTheCatalogueAndRemovedAreGone()
        {
            var api = new ApiDBConfgClient(_central.Ticket);
            var plugins = new ApiPluginCondo(_central.Ticket);
            var pluginCondo = await NewPluginCondoAsync("Portaria");

            Assert.False(string.IsNullOrEmpty(pluginCondo.BPC_ID));
            Assert.Equal(101, pluginCondo.BPN_TYPE);
            Assert.Equal("Control iD", (await plugins.GetPluginCondoAsync(ConId, pluginCondo.BPC_ID)).BPN_FACTORY_NAME);
            Assert.Contains(await api.GetDBConfiClientAsync(ConId), c => c.BCC_ID == pluginCondo.BCC_ID);
            Assert.Contains(await new ApiBiometryPlugin(_central.Ticket).GetBiometryPluginAsync(), p => p.BPN_ID == ControliD && p.BPN_TYPE == 101);

            pluginCondo.Status = 0;
            await plugins.PostPluginCondoAsync(pluginCondo);
            Assert.Null(await plugins.GetPluginCondoAsync(ConId, pluginCondo.BPC_ID));
            Assert.True(await api.DeleteDBConfiClientAsync(ConId, pluginCondo.BCC_ID));
            Assert.DoesNotContain(await api.GetDBConfiClientAsync(ConId), c => c.BCC_ID == pluginCondo.BCC_ID);
            Assert.False(await plugins.DeletePluginCondoAsync(ConId, "inexistente"));
        }

        [Fact]
        public async Task BiometryCondo_CarriesItsConfigurationAndBlocksSyncWhileInProgress()
        {
            var pluginCondo = await NewPluginCondoAsync("Sincronismo");
            var api = new ApiBiometryCondo(_central.Ticket);
            var allow = new ApiAllowsyncbiometry(_central.Ticket);

            var condo = await api.GetBiometryCondoAsync(ConId, pluginCondo.BPC_ID);
            Assert.False(string.IsNullOrEmpty(condo.BCD_ID));
            Assert.Equal(101, condo.BiometryPluginCondo.BPN_TYPE);
            Assert.Equal("p0000000-0000-0000-0000-000000000130", condo.BiometryPluginCondo.BPN_ID_AUX);
            Assert.Equal("127.0.0.1", condo.BiometryDBConfgClient.BCC_SERVER);
            Assert.True(await allow.Allowsyncbiometry(ConId, pluginCondo.BPC_ID));

            condo.BCD_STATUS_SYNC = (int)EnumBiometryStatus.InProgress;
            await api.PostBiometryCondoAsync(condo);
            Assert.False(await allow.Allowsyncbiometry(ConId, pluginCondo.BPC_ID));

            condo.BCD_STATUS_SYNC = (int)EnumBiometryStatus.Done;
            var done = await api.PostBiometryCondoAsync(condo);
            Assert.True(await allow.Allowsyncbiometry(ConId, pluginCondo.BPC_ID));
            Assert.NotNull(done.BCD_LAST_DATE_SYNC);
            Assert.Null(await api.GetBiometryCondoAsync(ConId, "inexistente"));
        }

        [Fact]
        public async Task ExtendedParams_PostedAreReadByPluginAndDeletedById()
        {
            var api = new ApiBiometryExtendedParam(_central.Ticket);
            Assert.True(await api.PostExtendedParam(new List<ExtendedParamItem>
            {
                new ExtendedParamItem { CON_ID = ConId, BPN_ID = ControliD, BEP_TYPE = "LOCAL", BEP_VALUE_1 = "1", BEP_VALUE_2 = "Portaria" },
                new ExtendedParamItem { CON_ID = ConId, BPN_ID = ControliD, BEP_TYPE = "LOCAL", BEP_VALUE_1 = "2", BEP_VALUE_2 = "Garagem" },
            }));

            var saved = await api.GetExtendedParams(ConId, ControliD);
            Assert.Equal(new[] { "Portaria", "Garagem" }, saved.Select(p => p.BEP_VALUE_2));
            Assert.True(await api.DeleteExtendedParam(saved[0].BEP_ID));
            Assert.Equal("Garagem", Assert.Single(await api.GetExtendedParams(ConId, ControliD)).BEP_VALUE_2);
        }

        [Fact]
        public async Task BiometryData_AllOfTheCondoOrOnlyTheFilteredUsers()
        {
            var all = await new ApiBiometryData(_central.Ticket, ConId, "qualquer").PostBiometryDataAsync();
            Assert.Equal(ConId, all.CON_ID);
            Assert.Contains(all.Users, u => !u.IsActive && u.USR_TAG == "12300002");
            Assert.Equal("ABC1D23", Assert.Single(all.Vehicles).VEH_LICENSEPLATE);
            Assert.True(all.AccessControls.Count >= 2);

            var ana = "u0000000-0000-0000-0000-000000000001";
            var some = await new ApiBiometryData(_central.Ticket, ConId, "qualquer").PostBiometryDataAsync(new List<BiometryFilterItems> { new BiometryFilterItems { Id = ana } });
            Assert.Equal(ana, Assert.Single(some.Users).USR_ID);
            Assert.All(some.AccessControls, a => Assert.Equal(ana, a.USR_ID));
        }

        [Fact]
        public async Task DateOutGuestbook_StoresTheExitOfTheVisitor()
        {
            var exit = new DateTime(2024, 5, 10, 17, 30, 0);
            Assert.True(await new ApiCondoGuestBook(_central.Ticket).PutDateOutGuestbook(new List<GuestbookItemUpdatableDateOutClient>
            {
                new GuestbookItemUpdatableDateOutClient { CGV_ID = "g0000000-0000-0000-0000-000000000001", CGB_DATEOUT = exit },
            }));

            Assert.Equal(exit, (await new Win.Common.API.ApiGuestBook(_central.Ticket, ConId, "gb000000-0000-0000-0000-000000000001").GetGuestBookAsync()).CGB_DATEOUT);
        }
    }
}
