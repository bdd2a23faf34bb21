/*
 * Calls the Win.Common and Win.Client REST clients and the printer hub against the
 * CentralServerFixture server, and checks the data and errors they return. Most tests use the
 * fixture's ticket and ConId. The WinAppContext test changes the static ticket and selected condo
 * and restores both in finally, because other tests in the CentralServer collection read them. An
 * unknown token surfaces as a 401 message: wrapped in AggregateException by the synchronous ALPR
 * client, thrown as HttpRequestException by the asynchronous ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Module.Common;
using Module.Common.LicensePlate;
using Module.Common.NorviLio;
using Win.Client;
using Win.Common;
using Win.Common.API;
using Win.Common.Model;
using Win.Common.Model.AccessControl;
using Xunit;

namespace Program.Tests.Server
{
    /// <summary>The REST clients of Win.Common and Win.Client against the central server stand-in.</summary>
    [Collection("CentralServer")]
    public class ApiClientTests
    {
        private const string ConId = CentralServerFixture.ConId;
        private readonly CentralServerFixture _central;

        public ApiClientTests(CentralServerFixture central) => _central = central;

        [Fact]
        public void SignIn_GivesATicketWithTheCondosAndUserInfoAnswersThatUser()
        {
            // Signs in with credentials the fixture's server knows; the ticket must list exactly
            // one condo, ConId.
            var ticket = new TokenProxy().RequestToken(new AuthRequest { User = "SINDICO", Password = "sindico123" });

            Assert.True(ticket.UserAuthenticated);
            Assert.Equal(ConId, Assert.Single(ticket.CondoList).ConId);
            var user = new UserProxy(ticket.AccessToken).GetUserInfo(ticket.UserId, ConId);
            Assert.Equal("Marta Souza", user.FullName);
            // The user info answer carries no password.
            Assert.Null(user.Password);
        }

        [Fact]
        public void ALPRKey_NoKeyIsIssuedAndAnUnknownTokenIsRefused()
        {
            Assert.Null(new ApiALPRKey(_central.Ticket.AccessToken).GetALPRKey());
            Assert.Null(new ApiALPRKey(_central.Ticket.AccessToken).GetALPRServerKey());
            // The synchronous client wraps the HTTP failure, so the status is read from the inner
            // exception's message.
            var error = Assert.Throws<AggregateException>(() => new ApiALPRKey("desconhecido").GetALPRKey());
            Assert.StartsWith("401", error.InnerException.Message);
        }

        [Fact]
        public async Task Lookups_AnswerTheCondoData()
        {
            var ticket = _central.Ticket;
            Assert.Contains((await new ApiGuestTypes(ticket).GetData()), t => t.CGT_NAME == "Visitante");
            Assert.Contains((await new ApiVehicleTypes(ticket).GetData()), t => t.VET_NAME == "Moto");
            var block = Assert.Single(await new ApiCondoBlocks(ticket, ConId).GetData());
            Assert.Equal(new[] { "101", "102" }, (await new ApiCondoUnits(ticket, ConId, block.CNB_ID).GetData()).Select(u => u.CNU_NAME));
            // A condo id the server does not know gives an empty list, not an error.
            Assert.Empty(await new ApiCondoBlocks(ticket, "outro-condominio").GetData());
            var users = await new ApiSearchUsers(ticket, ConId).GetData();
            // Assert.Subset takes the superset first: all three names must be among the users,
            // which may include others.
            Assert.Subset(new HashSet<string>(users.Select(u => u.FullName)), new HashSet<string> { "Ana Lima", "Bruno Costa", "Carla Dias" });
        }

        [Fact]
        public async Task WinAppContext_ClientsFollowTheChosenCondoAndTheTicket()
        {
            WinAppContext.SetAuthTicket(_central.Ticket);
            WinAppContext.SelectedCondoId = ConId;
            Assert.Single(await WinAppContext.ApiCondoBlocks.GetData());
            Assert.NotEmpty(await WinAppContext.ApiSearchUsers.GetData());
            Assert.NotEmpty(await WinAppContext.ApiGuestTypes.GetData());
            try
            {
                // Once the selected condo changes, the same WinAppContext clients answer for that
                // condo, here with nothing.
                WinAppContext.SelectedCondoId = "outro-condominio";
                Assert.Empty(await WinAppContext.ApiCondoBlocks.GetData());
                Assert.Empty(await WinAppContext.ApiSearchUsers.GetData());

                // Unknown token with a future TicketExpires; the asynchronous client throws
                // HttpRequestException directly, its message starting with 401.
                WinAppContext.SetAuthTicket(new AuthResultTicket { AccessToken = "desconhecido", TicketExpires = DateTime.Now.AddHours(1) });
                var error = await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => WinAppContext.ApiGuestTypes.GetData());
                Assert.StartsWith("401", error.Message);
            }
            finally
            {
                WinAppContext.SetAuthTicket(_central.Ticket);
                WinAppContext.SelectedCondoId = ConId;
            }
        }

        [Fact]
        public async Task GuestBook_InsertedEntryIsFoundByNameAndById()
        {
            var ticket = _central.Ticket;
            await new ApiAccessControl(ticket).PostAccessControl(new GuestBookItemClient { CON_ID = ConId, CGB_NAME = "Davi Prestador", CGB_DATEIN = DateTime.Now, CGB_ACCESSTAG = "555" });

            // The search term is a lowercase part of the stored name, and Assert.Single requires
            // that no other entry on the server contains it.
            var found = Assert.Single(await new ApiFindGuestByName(ticket, ConId, "prestador").GetData());
            Assert.False(string.IsNullOrEmpty(found.CGB_ID));
            var entry = await new ApiGuestBook(ticket, ConId, found.CGB_ID).GetGuestBookAsync();
            Assert.Equal("555", entry.CGB_ACCESSTAG);
            // An unknown id yields null, not an exception.
            Assert.Null(await new ApiGuestBook(ticket, ConId, "inexistente").GetGuestBookAsync());
        }

        [Fact]
        public async Task LicensePlates_SavedPlateIsListedAndStatusTellsKnownFromUnknown()
        {
            var ticket = _central.Ticket;
            Assert.True(await new ApiLicensePlate(ticket).PostLicensePlate(new LicensePlateItem { CON_ID = ConId, VEH_LICENSEPLATE = "XYZ9A88", VEH_MODEL = "Gol" }));
            Assert.Contains(await new ApiLicensePlate(ticket).GetLicensePlate(ConId), p => p.VEH_LICENSEPLATE == "XYZ9A88");

            // Results come back in the order sent: the first plate, written in lowercase with a
            // hyphen, is reported as known with its owner's name, the second as unknown.
            var status = await new ApiStatusLicensePlate(ticket, ConId).PostStatusLicensePlate(new List<VehicleItem>
            {
                new VehicleItem { VEH_LICENSEPLATE = "abc-1d23" },
                new VehicleItem { VEH_LICENSEPLATE = "QQQ0000" },
            });
            Assert.True(status[0].EXIST_PLATE);
            Assert.Equal("Ana Lima", status[0].USR_FULLNAME);
            Assert.False(status[1].EXIST_PLATE);
        }

        [Fact]
        public async Task SaveLog_ReachesTheBiometryLog()
        {
            await Utils.SaveLog(_central.Ticket, ConId, EnumBiometryLog.Error, "Falha de teste do log");

            // Exactly one log record must carry this text; its type, date and id are then checked
            // as stored.
            var log = Assert.Single(await new ApiBiometryLog(_central.Ticket).GetBiometryLogAsync(ConId), l => l.BLG_DESC == "Falha de teste do log");
            Assert.Equal((int)EnumBiometryLog.Error, log.BLG_TYPE);
            Assert.NotNull(log.BLG_DATE);
            Assert.False(string.IsNullOrEmpty(log.BLG_ID));
        }

        [Fact]
        public void Licence_IsRefusedForBiometryAndPrinting()
        {
            // Reset before any license read, so the status and the HasLicenseBiometry and HasPrint
            // flags below are read after it.
            Utils.ResetCondoLicenseInfo();

            Assert.Equal(LicenseStatusInfo.Inactive, new ApiLicenseInfo(_central.Ticket, ConId).Get().LicenseStatus);
            Assert.False(Utils.HasLicenseBiometry);
            Assert.False(Utils.HasPrint);
        }

        [Fact]
        public async Task PrinterHub_JoinsAndReceivesABroadcastForItsCondoOnly()
        {
            var received = new TaskCompletionSource<PayloadPrinter>();
            // Both URL arguments are the server URL, the second without its trailing slash;
            // TrySetResult lets later messages arrive without throwing.
            await Utils.StartHubAsync<NotificationPrinterHubConnection, PayloadPrinter>(_central.Server.Url, ConId, _central.Server.Url.TrimEnd('/'), p => received.TrySetResult(p));

            var payload = new PayloadPrinter { CondoID = ConId, SendToHostName = "PORTARIA", AccessID = new List<string> { "gb000000-0000-0000-0000-000000000001" } };
            // The reply is "0" for another condo and "1" for this condo, whose group holds the
            // connection just started.
            Assert.Equal("0", await _central.PostStubAsync("stub/broadcast/NotificationPrinterHub/outro-condominio", payload));
            Assert.Equal("1", await _central.PostStubAsync($"stub/broadcast/NotificationPrinterHub/{ConId}", payload));

            // Bounds the wait at 30 seconds; Assert.Same passes only if the message task finished
            // first.
            Assert.Same(received.Task, await Task.WhenAny(received.Task, Task.Delay(TimeSpan.FromSeconds(30))));
            var got = await received.Task;
            Assert.Equal("PORTARIA", got.SendToHostName);
            Assert.Equal(payload.AccessID, got.AccessID);
        }
    }
}
