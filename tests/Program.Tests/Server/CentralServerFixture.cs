using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CentralServerStandIn;
using Module.Common.NorviLio;
using Newtonsoft.Json;
using NorviLio;
using Win.Client;
using Win.Common;
using Win.Common.API;
using WindowsServiceApp;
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
            Server = new CentralServer(CentralServer.FreePrefix(), Repository("stubs", "Server", "data.json")).Start();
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

        /// <summary>
        /// Stores a plug-in configuration through the program's API clients, after its connection
        /// configuration when one is given, and answers it as the server does.
        /// </summary>
        public async Task<BiometryPluginCondo> SavePluginCondoAsync(BiometryPluginCondo pluginCondo, BiometryDBConfgClient connection = null)
        {
            if (connection != null)
            {
                connection.CON_ID = pluginCondo.CON_ID;
                pluginCondo.BCC_ID = (await new ApiDBConfgClient(Ticket).PostDBConfiClientAsync(connection)).BCC_ID;
            }
            return await new ApiPluginCondo(Ticket).PostPluginCondoAsync(pluginCondo);
        }

        /// <summary>The service host's PluginController for a stored plug-in configuration, built from its BiometryCondo as the host builds it.</summary>
        public async Task<PluginController> PluginControllerAsync(string conId, string bpcId, string hubUrl) =>
            new PluginController(Server.Url, conId, hubUrl, bpcId, Ticket, await new ApiBiometryCondo(Ticket).GetBiometryCondoAsync(conId, bpcId));

        /// <summary>A path in the repository, whose folder is found by walking up from the test assembly's.</summary>
        public static string Repository(params string[] path)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                    return Path.Combine(new[] { dir.FullName }.Concat(path).ToArray());
            throw new DirectoryNotFoundException("stubs");
        }

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("CentralServer")]
    public class CentralServerCollection : ICollectionFixture<CentralServerFixture>
    {
    }
}
