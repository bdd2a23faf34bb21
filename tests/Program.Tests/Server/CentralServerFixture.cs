using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CentralServerStandIn;
using Newtonsoft.Json;
using Win.Client;
using Win.Common;
using Win.Common.API;
using Xunit;

namespace Program.Tests.Server
{
    /// <summary>
    /// The central server stand-in on a free loopback port, seeded with stubs/Server/data.json,
    /// with the API base address pointed at it and the session signed in as the program does.
    /// Tests that talk to the central server share it through the "CentralServer" collection, as
    /// the base address and the session are process-wide.
    /// </summary>
    public sealed class CentralServerFixture : IDisposable
    {
        public const string ConId = "c0000000-0000-0000-0000-000000000001";

        public CentralServer Server { get; }
        public AuthResultTicket Ticket { get; }

        public CentralServerFixture()
        {
            Server = new CentralServer(CentralServer.FreePrefix(), DataFile()).Start();
            APIResource.EndpointUrl = Server.Url;
            Ticket = new TokenProxy().RequestToken(new AuthRequest { User = "sindico", Password = "sindico123" });
            WinAppContext.SetAuthTicket(Ticket);
            WinAppContext.SelectedCondoId = ConId;
        }

        /// <summary>Calls a stand-in-only route (stub/...) with a JSON body.</summary>
        public async Task<string> PostStubAsync(string route, object body)
        {
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync(Server.Url + route, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        private static string DataFile()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var file = Path.Combine(dir.FullName, "stubs", "Server", "data.json");
                if (File.Exists(file))
                    return file;
            }
            throw new FileNotFoundException("stubs/Server/data.json");
        }

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("CentralServer")]
    public class CentralServerCollection : ICollectionFixture<CentralServerFixture>
    {
    }
}
