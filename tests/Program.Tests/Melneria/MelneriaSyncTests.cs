using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Module.Common.NorviLio;
using Newtonsoft.Json.Linq;
using Program.Tests.Server;
using Program.Tests.Teltevel;
using Win.Common;
using Win.Common.Model;
using Xunit;

namespace Program.Tests.Melneria
{
    /// <summary>The Melneria plug-in against MariaDB, its TB_SYNC_* tables and the procedure stand-in.</summary>
    [Collection("CentralServer")]
    public class MelneriaSyncTests
    {
        /// <summary>
        /// These ids sort in number order, so rows ordered by USR_ID come back as M1, M2, and so
        /// on.
        /// </summary>
        private const string M1 = "55555555-0000-0000-0000-000000000001", M2 = "55555555-0000-0000-0000-000000000002",
            M3 = "55555555-0000-0000-0000-000000000003", M4 = "55555555-0000-0000-0000-000000000004",
            M5 = "55555555-0000-0000-0000-000000000005";
        /// <summary>
        /// Each row reads as id|active|last name|tag|CNU_NUMBER|SYN_EMPLOYEE.
        /// </summary>
        private const string Users = "SELECT USR_ID, USR_ACTIVE, USR_LASTNAME, USR_TAG, CNU_NUMBER, SYN_EMPLOYEE FROM TB_SYNC_USER ORDER BY USR_ID";
        private const string Schedules = "SELECT ACC_ID, USR_ID, ACC_SUNDAY, HOUR_START FROM TB_SYNC_USER_ACCESS_CONTROL ORDER BY ACC_ID";
        /// <summary>
        /// For example, "1|3|2" means one call so far, the largest USERS value 3 and the largest
        /// ACCESS_CONTROLS value 2.
        /// </summary>
        private const string Calls = "SELECT COUNT(*), MAX(USERS), MAX(ACCESS_CONTROLS) FROM spIntegracolaboradores_call";

        private readonly CentralServerFixture _central;

        public MelneriaSyncTests(CentralServerFixture central) => _central = central;

        /// <summary>
        /// active is inserted raw, so callers pass "\"Y\"" or "null". more is appended verbatim and
        /// must begin with a comma.
        /// </summary>
        private static string User(string id, string last, string active, string tag, string more = "") =>
            $"{{\"USR_ID\":\"{id}\",\"USR_FIRSTNAME\":\"Nome\",\"USR_LASTNAME\":\"{last}\",\"USR_ACTIVE\":{active},\"USR_TAG\":\"{tag}\"{more}}}";

        /// <summary>
        /// HOUR_END and ACC_SUNDAY are fixed, so HOUR_START is the only field a test can change.
        /// </summary>
        private static string Schedule(string accId, string usrId, string hourStart) =>
            $"{{\"ACC_ID\":\"{accId}\",\"USR_ID\":\"{usrId}\",\"HOUR_START\":\"{hourStart}\",\"HOUR_END\":\"22:00\",\"ACC_SUNDAY\":\"N\"}}";

        private async Task<VendorSync> NewSyncAsync(string data)
        {
            var sync = await VendorSync.NewAsync(_central, EnumBiometryPluginType.NorviLioMelneria, "melneria", "melneria_tests", provider: ConnectionProviderType.MySqlConnectionProvider);
            Data(sync, data);
            return sync;
        }

        private static void Data(VendorSync sync, string json)
        {
            // Each top-level property names a kind such as "users" or "accesscontrols", and every
            // element of its array is added as one record.
            foreach (var kind in JObject.Parse(json).Properties())
                sync.Add(kind.Name, kind.Value.ToArray());
        }

        /// <summary>Takes a record out of the condo's sync data.</summary>
        private void Remove(string kind, string key, string id) => _central.Server.Save(kind, new JObject { [key] = id, ["CON_ID"] = "removido" });

        /// <summary>One sync from a plug-in instance built as the service host builds it.</summary>
        private Task SyncAsync(VendorSync sync, params object[] args) => SyncAsync(sync, null, args);

        /// <summary>
        /// The same, where fetched (when given) is the sync data the plug-in's fetch hands over
        /// instead of the central server's, which always sends every list, one entry per id.
        /// </summary>
        private async Task SyncAsync(VendorSync sync, string fetched, object[] args)
        {
            WinAppContext.SelectedCondoId = sync.ConId;
            WinAppContext.SelectedPluginCondo = sync.BpcId;
            var plugin = new global::NorviLio.Melneria.Main(_central.Server.Url, sync.ConId, VendorSync.HubUrl, sync.BpcId, _central.Ticket, await sync.ConfigAsync(), true);
            // The reflection write must come after construction and before ExecuteAsync, so the
            // run uses this data in place of the central server's lists.
            if (fetched != null)
                typeof(global::NorviLio.ProcessData).GetField("_biometryData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(plugin, JObject.Parse(fetched).ToObject<BiometryData>());
            // With no args the plug-in gets null and does a full sync. A Payload passed in args
            // makes the run partial.
            await plugin.ExecuteAsync(args.Length == 0 ? null : args);
            Assert.Equal((int)EnumBiometryStatus.Done, sync.Status());
        }

        [Fact]
        public async Task Sync_WritesUsersAndSchedulesAndCallsTheProcedure()
        {
            var sync = await NewSyncAsync($@"{{""users"":[
                {User(M1, "Lima", "\"Y\"", "12.300-01", ",\"CNU_NUMBER\":101,\"UST_ID\":\"c5aaeac7-7495-11e7-a25d-6c0b8496fd45\"")},
                {User(M2, "Costa", "null", "")},
                {User(M3, "Dias", "\"Y\"", "555")},
                {User(M5, "Inativo", "\"N\"", "")}],
              ""accesscontrols"":[{Schedule("A1", M1, "06:00")},{Schedule("A2", M2, "08:00")}]}}");

            await SyncAsync(sync);

            // The inactive user that was never synced is not added.
            Assert.Equal(new[] { $"{M1}|Y|Lima|1230001|101|N", $"{M2}|Y|Costa||0|Y", $"{M3}|Y|Dias|555|0|Y" }, sync.Rows(Users));
            Assert.Equal(new[] { $"A1|{M1}|N|06:00", $"A2|{M2}|N|08:00" }, sync.Rows(Schedules));
            Assert.Equal(new[] { "1|3|2" }, sync.Rows(Calls));

            // Next run: M1 changes, M2 turns inactive, M3 leaves and its tag goes to M4; A1 changes, A2 leaves.
            Data(sync, $@"{{""users"":[{User(M1, "Souza", "\"Y\"", "1230001")},{User(M2, "Costa", "\"N\"", "")},{User(M4, "Reis", "\"Y\"", "555")}],
              ""accesscontrols"":[{Schedule("A1", M1, "07:00")},{Schedule("A3", M4, "09:00")}]}}");
            // Removing M3 and A2 from the condo's data makes the next full sync treat them as
            // gone.
            Remove("users", "USR_ID", M3);
            Remove("accesscontrols", "ACC_ID", "A2");

            await SyncAsync(sync);

            // M1's second record lacks CNU_NUMBER and UST_ID, so they fall back to 0 and Y. The
            // removed M3 is kept but inactive with its tag cleared, so 555 can go to M4.
            Assert.Equal(new[] { $"{M1}|Y|Souza|1230001|0|Y", $"{M2}|N|Costa||0|Y", $"{M3}|N|Dias||0|Y", $"{M4}|Y|Reis|555|0|Y" }, sync.Rows(Users));
            Assert.Equal(new[] { $"A1|{M1}|N|07:00", $"A3|{M4}|N|09:00" }, sync.Rows(Schedules));
            // The second call's USERS reaches 4, counting the kept M3.
            Assert.Equal(new[] { "2|4|2" }, sync.Rows(Calls));
        }

        [Fact]
        public async Task Sync_TakesTheActiveEntryOfAUser_AndLeavesTheTableOfAMissingListAsItIs()
        {
            var sync = await NewSyncAsync($@"{{""users"":[{User(M1, "Lima", "\"Y\"", "")}],""accesscontrols"":[{Schedule("A1", M1, "06:00")}]}}");
            await SyncAsync(sync);

            // M2 listed inactive and then active, with no schedule list; then no user list.
            await SyncAsync(sync, $@"{{""CON_ID"":""{sync.ConId}"",""users"":[{User(M1, "Lima", "\"Y\"", "")},{User(M2, "Costa", "\"N\"", "")},{User(M2, "Costa", "\"Y\"", "")}],""accesscontrols"":null}}", new object[0]);
            // The null user list leaves the user rows from the run before untouched, while A1's
            // hour is updated.
            await SyncAsync(sync, $@"{{""CON_ID"":""{sync.ConId}"",""users"":null,""accesscontrols"":[{Schedule("A1", M1, "07:00")}]}}", new object[0]);

            Assert.Equal(new[] { $"{M1}|Y|Lima||0|Y", $"{M2}|Y|Costa||0|Y" }, sync.Rows(Users));
            Assert.Equal(new[] { $"A1|{M1}|N|07:00" }, sync.Rows(Schedules));
            // Three runs give three calls, and no call went past two users or one schedule.
            Assert.Equal(new[] { "3|2|1" }, sync.Rows(Calls));
        }

        [Fact]
        public async Task PartialSync_TakesATagWrittenWithOtherCharactersFromItsHolder()
        {
            var sync = await NewSyncAsync($@"{{""users"":[{User(M1, "Lima", "\"Y\"", "")},{User(M2, "Costa", "\"Y\"", "1230001")}]}}");
            await SyncAsync(sync);
            Data(sync, $@"{{""users"":[{User(M1, "Lima", "\"Y\"", "12.300-01")}]}}");

            // "12.300-01" reduces to 1230001, the tag M2 already holds, so syncing only M1 still
            // takes the tag off M2.
            await SyncAsync(sync, new Payload { UserID = M1 });

            Assert.Equal(new[] { $"{M1}|Y|Lima|1230001|0|Y", $"{M2}|Y|Costa||0|Y" }, sync.Rows(Users));
        }

        [Fact]
        public async Task PartialSync_TouchesOnlyTheUsersOfThePayload()
        {
            var sync = await NewSyncAsync($@"{{""users"":[{User(M1, "Lima", "\"Y\"", "")},{User(M2, "Costa", "\"Y\"", "")}],
              ""accesscontrols"":[{Schedule("A1", M1, "06:00")},{Schedule("A2", M2, "08:00")}]}}");
            await SyncAsync(sync);
            Data(sync, $@"{{""users"":[{User(M1, "Souza", "\"Y\"", "")},{User(M2, "Silva", "\"Y\"", "")}]}}");
            // Both schedules leave the condo's data, but only M1's should go, because the partial
            // sync touches only the payload's users.
            Remove("accesscontrols", "ACC_ID", "A1");
            Remove("accesscontrols", "ACC_ID", "A2");

            await SyncAsync(sync, new Payload { UserID = M1 });

            // M2 keeps Costa although its data now says Silva, and A2 survives its removal,
            // because M2 is outside the payload.
            Assert.Equal(new[] { $"{M1}|Y|Souza||0|Y", $"{M2}|Y|Costa||0|Y" }, sync.Rows(Users));
            Assert.Equal(new[] { $"A2|{M2}|N|08:00" }, sync.Rows(Schedules));
        }
    }
}
