using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Module.Common;
using Module.Common.NorviLio;
using NorviLio.AcessoNET;
using Program.Tests.Server;
using Program.Tests.Teltevel;
using Win.Common.Model;
using Xunit;

namespace Program.Tests.AcessoNET
{
    /// <summary>
    /// The exit-time timers are one pair for the process, reading the database of the first sync,
    /// so every test here syncs its own condominium into the same database.
    /// </summary>
    [Collection("CentralServer")]
    public class AcessoNETSyncTests
    {
        /// <summary>
        /// Column list for seeding integracao_externa: each seeded row gives n_folha and nome, then
        /// zero for each of the seven flags.
        /// </summary>
        private const string Fields = "(n_folha, nome, estado, excluir_pessoa, leitura_status, sexo_masculino, master, nao_digital, refeicao_conta_corrente)";
        /// <summary>
        /// Static, so it outlives a single test instance; only the first NewSyncAsync call of the
        /// process passes true as the fifth argument of VendorSync.NewAsync.
        /// </summary>
        private static bool _created;
        private readonly CentralServerFixture _f;

        public AcessoNETSyncTests(CentralServerFixture f) => _f = f;

        private async Task<VendorSync> NewSyncAsync(string cnpj = null)
        {
            var s = await VendorSync.NewAsync(_f, EnumBiometryPluginType.NorviLioAcessoNET, "acessonet", "acessonet", !_created, cnpj);
            _created = true;
            return s;
        }

        /// <summary>
        /// USR_ID and CGV_ID both take id, so a guest book entry can name the user through CGV_ID;
        /// active defaults to 'Y'.
        /// </summary>
        private static BiometryDataUser User(string id, string name, string bioIdRef = null, string tag = null, char active = 'Y', params ExtendedParamUserItem[] items)
            => new BiometryDataUser { USR_ID = id, CGV_ID = id, USR_FIRSTNAME = name, USR_BIOIDREF = bioIdRef, USR_TAG = tag, USR_ACTIVE = active, extendedParamUserItems = items.ToList() };

        /// <summary>One sync from a plug-in built as the service host builds it (pluginCondoId before hubUrl).</summary>
        private async Task SyncAsync(VendorSync s, params object[] args)
            => await new Main(_f.Server.Url, s.ConId, s.BpcId, VendorSync.HubUrl, _f.Ticket, await s.ConfigAsync()).ExecuteAsync(args);

        [Fact]
        public async Task Sync_WritesIntegrationRows_AndSendsExitTimesAfterTheRun()
        {
            var s = await NewSyncAsync("12345678000199");
            s.Exec($"insert into integracao_externa {Fields} values ('CNTT_aj2', 'Bruno', 0,0,0,0,0,0,0), ('CNTT_aj3', 'Carla', 0,0,0,0,0,0,0), ('#99001', 'Antigo', 0,0,0,0,0,0,0);" +
                   "insert into PESSOAS (ID, N_IDENTIFICADOR) values (9001, '4455');" +
                   "insert into EVENTOS_ACESSOS (PESSOA_ID, DATA, HORA, TIPO_ACESSO) values (9001, '2024-05-10', 52205, 2);");
            var visitor = Guid.NewGuid().ToString();
            s.Add("users", User(visitor, "Ana Lima", tag: "4455"), User("aj-b", "Bruno Costa", "aj2", "6677"), User("aj-c", "Carla", "aj3", active: 'N'));
            s.Add("guestbooks", new { CGB_ID = Guid.NewGuid().ToString(), CGV_ID = visitor });
            await SyncAsync(s);

            // Each row's columns are joined by '|' and the rows are ordered by nome. Antigo has no
            // user and Carla's user is inactive, so both are flagged for removal (last column 1)
            // with the other fields empty. Ana has no bioIdRef and gets a '#' key. Bruno's user
            // has bioIdRef aj2, so it updates the seeded CNTT_aj2 row with the new name and tag.
            Assert.Equal(new[]
            {
                "#|Ana Lima|4455|12345678000199|<Integração DalnoVel>|0",
                "#|Antigo||||1",
                "C|Bruno Costa|6677|12345678000199|<Integração DalnoVel>|0",
                "C|Carla||||1",
            }, s.Rows("select left(n_folha, 1), nome, n_identificador, empresa_cnpj, classificacao, excluir_pessoa + 0 from integracao_externa " +
                      "where nome in ('Ana Lima', 'Antigo', 'Bruno Costa', 'Carla') order by nome"));
            // aj-b is recorded in temp_registro_saida_dalnovel under the CNTT_ key of its bioIdRef
            // and its tag 6677.
            Assert.Equal(new[] { "aj-b|CNTT_aj2|6677" }, s.Rows("select USR_ID, N_FOLHA, N_IDENTIFICADOR from temp_registro_saida_dalnovel where USR_ID = 'aj-b'"));
            Assert.Equal((int)EnumBiometryStatus.Done, s.Status());

            // The exit of the event (day plus 52205 s) reaches the visitor's guest book entry after the run.
            DateTime? exit = null;
            // Polls up to 40 times, 500 ms apart (about 20 s in all), because the exit time is
            // sent after ExecuteAsync has returned.
            for (var i = 0; i < 40 && exit == null; i++)
            {
                await Task.Delay(500);
                exit = (DateTime?)_f.Server.Records("guestbooks").Single(g => (string)g["CGV_ID"] == visitor)["CGB_DATEOUT"];
            }
            // 52205 s is 14 h (50400 s) plus 30 min (1800 s) plus 5 s, giving 14:30:05 on
            // 2024-05-10. The event reaches Ana's entry because PESSOAS row 9001 carries her tag
            // 4455.
            Assert.Equal(new DateTime(2024, 5, 10, 14, 30, 5), exit);
        }

        [Fact]
        public async Task PartialSync_TakesClassAndLevelFromExtendedParams_CutsTags_InsertsAKeyOnce_AndRemovesNobody()
        {
            var s = await NewSyncAsync();
            s.Exec($"insert into integracao_externa {Fields} values ('#77001', 'Resto', 0,0,0,0,0,0,0)");
            s.Add("users",
                User("ar-1", "Rita", "ar1", "123456789012345678901234",
                    items: new[] { new ExtendedParamUserItem { BEU_TYPE = "Classificação", BEU_VALUE_1 = "Morador" }, new ExtendedParamUserItem { BEU_TYPE = "Nível de Acesso", BEU_VALUE_1 = "X", BEU_VALUE_2 = "Total" } }),
                User("ar-2", "Rita Dup", "ar1"),
                User("ar-3", "Rui", "ar3"));
            // One Payload per UserID makes the run partial, and a partial run removes nobody:
            // #77001 keeps excluir_pessoa 0 below.
            await SyncAsync(s, new[] { "ar-1", "ar-2", "ar-3" }.Select(id => (object)new Payload { UserID = id }).ToArray());

            // The 24-digit tag is cut to its first 20 digits. Rita's class comes from BEU_VALUE_1
            // of Classificação and her level from BEU_VALUE_2 of Nível de Acesso. Rui has no
            // extended params and gets the default for both. ar-2 shares bioIdRef ar1, yet
            // CNTT_ar1 still holds Rita.
            Assert.Equal(new[]
            {
                "#77001|Resto||||0",
                "CNTT_ar1|Rita|12345678901234567890|Morador|Total|0",
                "CNTT_ar3|Rui||<Integração DalnoVel>|<Integração DalnoVel>|0",
            }, s.Rows("select n_folha, nome, n_identificador, classificacao, nivel_nome, excluir_pessoa + 0 from integracao_externa " +
                      "where n_folha in ('#77001', 'CNTT_ar1', 'CNTT_ar3') order by n_folha"));
            // Only ar-1 is expected: ar-3 has no tag and ar-2 repeats ar-1's key.
            Assert.Equal(new[] { "ar-1|12345678901234567890" }, s.Rows("select USR_ID, N_IDENTIFICADOR from temp_registro_saida_dalnovel where USR_ID like 'ar-%'"));
        }
    }
}
