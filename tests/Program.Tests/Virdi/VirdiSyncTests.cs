using System;
using System.Linq;
using System.Threading.Tasks;
using Module.Common.NorviLio;
using Newtonsoft.Json.Linq;
using Program.Tests.Server;
using Program.Tests.Teltevel;
using Win.Common;
using Win.Common.Model;
using Xunit;

namespace Program.Tests.Virdi
{
    /// <summary>The Virdi plug-in against its tables in MariaDB through the SQL Server stand-in.</summary>
    [Collection("CentralServer")]
    public class VirdiSyncTests
    {
        private const string Employee = "4aea5f8e-5ab4-4a9a-8627-f39bc97da7ba";
        private const string U1 = "10100000-0000-0000-0000-000000000000", U2 = "10200000-0000-0000-0000-000000000000",
            U3 = "10300000-0000-0000-0000-000000000000", U4 = "10400000-0000-0000-0000-000000000000",
            U5 = "10500000-0000-0000-0000-000000000000", G5 = "20500000-0000-0000-0000-000000000000";

        private readonly CentralServerFixture _central;

        public VirdiSyncTests(CentralServerFixture central) => _central = central;

        private static string Hash(string usrId) => BiometryUtils.GetHashCodeUser(null, usrId, 20);

        private static string User(string id, string first, string last, char active, string tag, string more = "") =>
            $"{{\"USR_ID\":\"{id}\",\"USR_FIRSTNAME\":\"{first}\",\"USR_LASTNAME\":\"{last}\",\"USR_ACTIVE\":\"{active}\",\"USR_TAG\":\"{tag}\",\"ROL_ID\":\"{Employee}\"{more}}}";

        /// <summary>
        /// Seeds the Virdi tables and the condo's sync data, then runs one sync of the plug-in that
        /// the service host's PluginController makes for the type.
        /// </summary>
        private async Task<VendorSync> SyncAsync(string seedSql, string dataJson, EnumBiometryPluginType type = EnumBiometryPluginType.NorviLioVIRDI, params object[] args)
        {
            var sync = await VendorSync.NewAsync(_central, type, "virdi", "virdi_tests");
            sync.Exec(seedSql);
            foreach (var kind in JObject.Parse(dataJson).Properties())
                sync.Add(kind.Name, kind.Value.ToArray());
            WinAppContext.SelectedCondoId = sync.ConId;
            WinAppContext.SelectedPluginCondo = sync.BpcId;
            await (await _central.PluginControllerAsync(sync.ConId, sync.BpcId, VendorSync.HubUrl)).CreatePlugin(true).ExecuteAsync(args.Length == 0 ? null : args);
            Assert.Equal((int)EnumBiometryStatus.Done, sync.Status());
            return sync;
        }

        [Fact]
        public async Task Sync_WritesUsersCardsAndChangeNoticesIntoVirdi()
        {
            var seed = $@"INSERT INTO cOffice VALUES ('BA','Bloco A'),('BB','Bloco B');
                INSERT INTO cPost VALUES ('P101','101');
                INSERT INTO cStaff VALUES ('MOR','Morador'),('FUN','Funcionario');
                INSERT INTO cAccessGroup (C_Code, C_Name) VALUES ('G0','Nenhum'),('G1','Geral');
                INSERT INTO tUser (L_ID, C_Name, C_Unique, L_Type) VALUES (100001,'Ana Antiga','{Hash(U1)}',0),(100002,'Bruno Costa','{Hash(U2)}',0),(100003,'Sem Cadastro','#123',0);
                INSERT INTO tEmploye (L_UID, C_Remark) VALUES (100001,'{U1}'),(100002,'{U2}'),(100003,'x');
                INSERT INTO iUserCard (C_CardNum, L_UID) VALUES ('555',100001),('999',100001),('222',100002);
                INSERT INTO iUserFinger (L_UID, L_FingerID) VALUES (100002,1);";
            var data = $@"{{""users"":[
                {User(U1, "Ana", "Lima", 'Y', "111", ",\"CNB_NAME\":\"Bloco A\",\"CNU_NAME\":\"101\"")},
                {User(U2, "Bruno", "Costa", 'N', "222")},
                {User(U3, "Carlos", "Melo", 'Y', "555", ",\"CNB_NAME\":\"Bloco B\",\"CNU_NAME\":\"101\"")},
                {User(U4, "Dora", "Reis", 'N', "444")},
                {User(U5, "Eva", "Visita", 'Y', "333", $",\"CGV_ID\":\"{G5}\",\"CGB_DATEIN\":\"{DateTime.Now.AddHours(-1):s}\"")}],
              ""vehicles"":[{{""VEH_ID"":""{Guid.NewGuid()}"",""USR_ID"":""{U1}"",""VEH_LICENSEPLATE"":""ABC1D23"",""VEH_TAG"":""777""}}],
              ""biometryextendedparam"":[{{""BPN_ID"":""40e8fb11-09c7-17f8-e04e-711fdfff3200"",""BEP_VALUE_1"":""defaultC_AccessGroup"",""BEP_VALUE_2"":""G1""}}]}}";

            var virdi = await SyncAsync(seed, data);

            // New L_IDs follow the highest one; the inactive user that was never in Virdi is not added.
            Assert.Equal(new[] { "100001|Ana Lima|0|G1", "100004|Carlos Melo|0|G1", "100005|Eva Visita|1|G1" },
                virdi.Rows("SELECT L_ID, C_Name, L_Type, C_AccessGroup FROM tUser ORDER BY L_ID"));
            Assert.Equal(new[] { $"100001|BA|P101|FUN|{U1}", $"100004|BB|P101|FUN|{U3}" },
                virdi.Rows("SELECT L_UID, C_Office, C_Post, C_Staff, C_Remark FROM tEmploye ORDER BY L_UID"));
            Assert.Equal(new[] { $"100005|{G5}" }, virdi.Rows("SELECT L_UID, C_Remark FROM tVisitor"));
            // Card 555 moves to its new holder, the vehicle's tag joins its owner, 999 (in no feed) and the removed user's cards go.
            Assert.Equal(new[] { "111|100001", "333|100005", "555|100004", "777|100001" },
                virdi.Rows("SELECT C_CardNum, L_UID FROM iUserCard ORDER BY C_CardNum"));
            Assert.Empty(virdi.Rows("SELECT * FROM iUserFinger"));
            // One notice a user: target 2 tEmploye / 3 tVisitor, procedure 2 add / 3 modify / 4 delete.
            Assert.Equal(new[] { "100001|2|3", "100002|2|4", "100003|2|4", "100004|2|2", "100005|3|2" },
                virdi.Rows("SELECT L_TargetID, L_Target, L_Procedure FROM tChangedInfo ORDER BY L_TargetID"));
        }

        [Fact]
        public async Task HvxQueuesNoChangeNotices_SiscondFillsAuthServerAndPassback()
        {
            const string seed = "INSERT INTO cAccessGroup (C_Code, C_Name) VALUES ('G1','Geral');";
            var data = $@"{{""users"":[{User(U1, "Ana", "Lima", 'Y', "111")},{User(U5, "Eva", "Visita", 'Y', "333", $",\"CGV_ID\":\"{G5}\"")}]}}";
            const string fields = "SELECT L_ID, L_Type, L_AuthValue, L_RegServer, C_PassbackTime IS NOT NULL FROM tUser ORDER BY L_ID";

            var hvx = await SyncAsync(seed, data, EnumBiometryPluginType.HVX);
            Assert.Equal(new[] { "100001|0|||0", "100002|1|||0" }, hvx.Rows(fields));
            Assert.Empty(hvx.Rows("SELECT * FROM tChangedInfo"));

            var siscond = await SyncAsync(seed, data, EnumBiometryPluginType.Siscond);
            Assert.Equal(new[] { "100001|0|73|1|1", "100002|1|72|1|1" }, siscond.Rows(fields));
            Assert.Equal(2, siscond.Rows("SELECT * FROM tChangedInfo").Count);
        }

        [Fact]
        public async Task Matching_ByHashKey_OrByIdOnlyForRowsWithoutOne()
        {
            const string L1 = "30100000-0000-0000-0000-000000000000", L2 = "30200000-0000-0000-0000-000000000000", L3 = "30300000-0000-0000-0000-000000000000";
            var seed = $@"INSERT INTO tUser (L_ID, C_Name, C_Unique, L_Type) VALUES (500,'Legado','',0),(600,'Outro','#1',0),(700,'Cadastrado','CNTT_700',0);
                INSERT INTO tEmploye (L_UID, C_Remark) VALUES (500,'x'),(700,'{L3}');";
            var data = $@"{{""users"":[
                {User(L1, "Legado", "Novo", 'Y', "", ",\"USR_BIOIDREF\":\"500\"")},
                {User(L2, "Outro", "Novo", 'Y', "", ",\"USR_BIOIDREF\":\"600\"")},
                {User(L3, "Cadastrado", "Novo", 'Y', "", ",\"USR_BIOIDREF\":\"700\"")}]}}";

            var virdi = await SyncAsync(seed, data);

            // 500 has no key and is found by its id; 600 carries another key, so it is replaced.
            Assert.Equal(new[] { "500|Legado Novo|", "700|Cadastrado Novo|CNTT_700", "100701|Outro Novo|CNTT_600" },
                virdi.Rows("SELECT L_ID, C_Name, C_Unique FROM tUser ORDER BY L_ID"));
            Assert.Equal(new[] { "500|2|3", "600|2|4", "700|2|3", "100701|2|2" },
                virdi.Rows("SELECT L_TargetID, L_Target, L_Procedure FROM tChangedInfo ORDER BY L_TargetID"));
        }

        [Fact]
        public async Task PartialSync_LeavesTheUsersOutsideThePayloadAndTheirCards()
        {
            var seed = $@"INSERT INTO tUser (L_ID, C_Name, C_Unique, L_Type) VALUES (100001,'Ana','{Hash(U1)}',0),(100002,'Bruno','{Hash(U2)}',0),(100003,'Carlos','{Hash(U3)}',0);
                INSERT INTO tEmploye (L_UID, C_Remark) VALUES (100001,'{U1}'),(100002,'{U2}'),(100003,'{U3}');
                INSERT INTO iUserCard (C_CardNum, L_UID) VALUES ('999',100001),('222',100002);";
            var data = $@"{{""users"":[{User(U1, "Ana", "Lima", 'Y', "111")},{User(U2, "Bruno", "Costa", 'N', "")}],
              ""vehicles"":[{{""VEH_ID"":""{Guid.NewGuid()}"",""USR_ID"":""{U3}"",""VEH_LICENSEPLATE"":""CAR1A23"",""VEH_TAG"":""777""}}]}}";

            var virdi = await SyncAsync(seed, data, EnumBiometryPluginType.NorviLioVIRDI, new Payload { UserID = U1 }, new Payload { UserID = U3 });

            Assert.Equal(new[] { "100001|Ana Lima", "100002|Bruno", "100003|Carlos" }, virdi.Rows("SELECT L_ID, C_Name FROM tUser ORDER BY L_ID"));
            // Ana's card missing from her tags goes; Bruno's card stays with him; Carlos, named
            // but with only his vehicle in the feed, keeps the vehicle's card.
            Assert.Equal(new[] { "111|100001", "222|100002", "777|100003" }, virdi.Rows("SELECT C_CardNum, L_UID FROM iUserCard ORDER BY C_CardNum"));
        }

        [Fact]
        public async Task VisitorByRoleAlone_KeepsItsUserIdAsKeyAndRemark()
        {
            const string R1 = "50100000-0000-0000-0000-000000000000";
            var data = $@"{{""users"":[{{""USR_ID"":""{R1}"",""USR_FIRSTNAME"":""Rosa"",""USR_ACTIVE"":""Y"",""ROL_ID"":""e33a7895-2513-11e7-a05c-6c0b8496fd45""}}]}}";

            var virdi = await SyncAsync("INSERT INTO cAccessGroup (C_Code, C_Name) VALUES ('G1','Geral');", data);

            Assert.Equal(new[] { $"100001|1|{Hash(R1)}|{R1}" }, virdi.Rows("SELECT u.L_ID, u.L_Type, u.C_Unique, v.C_Remark FROM tUser u JOIN tVisitor v ON v.L_UID = u.L_ID"));
        }

        [Fact]
        public async Task Tags_AreReducedAndATagTakenInTheBatchStaysWithTheFirstUser()
        {
            const string N1 = "40100000-0000-0000-0000-000000000000", N2 = "40200000-0000-0000-0000-000000000000";
            var seed = $@"INSERT INTO tUser (L_ID, C_Name, C_Unique, L_Type) VALUES (100001,'Ana Lima','{Hash(U1)}',0);
                INSERT INTO tEmploye (L_UID, C_Remark) VALUES (100001,'{U1}');
                INSERT INTO iUserCard (C_CardNum, L_UID) VALUES ('888',100001);";
            var data = $@"{{""users"":[{User(U1, "Ana", "Lima", 'Y', "")},
                {User(N1, "Caio", "Dias", 'Y', "0001, Cartao 1")},
                {User(N2, "Duda", "Reis", 'Y', "0001, 123456789012345678901234567")}]}}";

            var virdi = await SyncAsync(seed, data);

            // Cut to 24 before the trim, so the leading space counts; the user without tags loses its cards.
            Assert.Equal(new[] { "0001|100002", "12345678901234567890123|100003", "Cartao 1|100002" },
                virdi.Rows("SELECT C_CardNum, L_UID FROM iUserCard ORDER BY C_CardNum"));
        }
    }
}
