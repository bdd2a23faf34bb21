/*
 * Copies people and vehicles from a fetched biometry feed into a SQL Server access-control
 * database made up of PESSOA, CREDENCIAL, CREDENCIAL_PESSOA and related tables. DoExecuteAsync
 * fetches the feed and calls Sync while holding a static lock. Sync first deletes rows that match
 * each vehicle's tag or plate. It then reads the current PESSOA and ESTRUTURA_ORGANIZACIONAL rows,
 * turns vehicles into pseudo-users, and sorts every feed entry into an insert, update or
 * inactivate list. Rows are matched through a code kept in TX_CAMPO10, which starts with "CNTT_V_"
 * for vehicles and "CNTT_P_" for people. Only the two removal methods open and commit transactions
 * of their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Module.Common.NorviLio;
using Win.Common;

namespace NorviLio.Teltevel
{
    /// <summary>
    /// Relies on the ProcessData base for UnitOfWork, FetchTargetData, GetMax, ConfigConnection,
    /// AuthenticationTicket, ConId and the biometry fetch and clear calls.
    /// </summary>
    public sealed class Main : ProcessData
    {

        /// <summary>
        /// GetAllData and Sync both read Pessoa with this list. Sync later depends on CD_PESSOA,
        /// NM_PESSOA, CD_SITUACAO_PESSOA, TX_CAMPO05 and TX_CAMPO10 from it.
        /// </summary>
        private string _columnsPessoa = @"CD_PESSOA,NU_MATRICULA,NM_PESSOA,CD_SITUACAO_PESSOA,CD_ESTRUTURA_ORGANIZACIONAL,CD_ESTRUTURA_ORG_EMPRESA,NU_CPF,NU_RG,NU_PIS,
                DS_EMAIL,NU_RAMAL,DS_OBSERVACAO,DS_SENHA,TP_MASTER,FL_REENTRADA,FL_QUEBRA_SEQUENCIA,FL_DISPENSA_SENHA,FL_DISPENSA_DIGITAL,FL_AUTORIZADOR_EXCEPCIONAL,CD_PERFIL_ACESSO,
                TX_CAMPO01,TX_CAMPO02,TX_CAMPO03,TX_CAMPO04,TX_CAMPO05,TX_CAMPO06,TX_CAMPO07,TX_CAMPO08,TX_CAMPO09,TX_CAMPO10,
                CD_GRUPO_PESSOA,DT_ULTIMA_AUTORIZACAO_ACESSO,CD_EQP_ULT_AUTORIZACAO_ACESSO,CD_AREA,CD_CREDENCIAL,CD_CREDENCIAL_REP,
                FL_BLOQ_POR_PROVISORIO,TP_CONDICAO_SITUACAO,DT_RECOLHE_FIM_VALIDADE,DT_BLOQ_POR_PROVISORIO,FL_REQUER_AUTORIZADOR,TP_CARREGA_BIOMETRIA,CD_CREDENCIAL_FACE,NU_CELULAR ";

        /// <summary>
        /// ConvertTree needs CD_ESTRUTURA_ORGANIZACIONAL, CD_ESTRUTURA_RELACIONADA, NU_ESTRUTURA
        /// and NM_ESTRUTURA from this list to build the unit tree.
        /// </summary>
        private string _columnstEstruturaOrganizacional = @"CD_ESTRUTURA_ORGANIZACIONAL,NU_ESTRUTURA,NM_ESTRUTURA,NU_CNPJ,DS_RAZAO_SOCIAL,DS_CEI,CD_ESTRUTURA_RELACIONADA,TP_ESTRUTURA";


        /// <summary>
        /// The base constructor takes pluginCondoId before hubUrl, which is the reverse of this
        /// constructor's parameter order.
        /// </summary>
        public Main(string endpointUrl, string conId, string hubUrl, string pluginCondoId,
            Win.Common.AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection, bool forceSync = false) : base(endpointUrl, conId, pluginCondoId, hubUrl, authenticationTicket, configConnection, forceSync)
        {
        }

        /// <summary>
        /// Builds a new empty list on every read, so this class declares no object types to the
        /// base.
        /// </summary>
        protected override IEnumerable<Type> Objects => new List<Type>();

        protected override async Task<bool> DoExecuteAsync(object[] args = null)
        {
            try
            {
                // A null feed, or a feed with neither users nor vehicles, counts as success with
                // nothing written; the finally block still clears the fetched data.
                var dataCondo = await FetchBiometryDataAsync(args);
                if (dataCondo == null || (dataCondo.Users == null && dataCondo.Vehicles == null)) return true;

                // Users are ordered by CGB_DATEIN before syncing, which fixes the order in which
                // inserts draw new ids.
                // A feed of vehicles only has no user list, which counts as an empty one.
                dataCondo.Users = dataCondo.Users?.OrderBy(u => u.CGB_DATEIN).ToList() ?? new List<BiometryDataUser>();

                // lock_user is static, so syncs from every Main instance in the process run one at
                // a time. Sync is synchronous, which is what allows it to run inside a lock block.
                lock (lock_user)
                {
                    Sync(dataCondo.Users, dataCondo.Vehicles, dataCondo.AccessControls, args);
                }

                return true;
            }
            finally
            {
                // Runs on success, on the early return and on an exception, so fetched data never
                // carries over to the next run. There is no catch, so exceptions from the fetch or
                // from Sync still reach the caller.
                ClearBiometryData();
            }
        }

        /// <summary>
        /// Connect Timeout is given in seconds, so a value of 1000 lets a connection attempt wait
        /// about 16 minutes.
        /// </summary>
        public string ConnectionDataBaseStringBuilder(ConfigGeralConnection configDbClient)
        {
            SqlConnectionStringBuilder sqlConn = new SqlConnectionStringBuilder();

            sqlConn["server"] = configDbClient.Server;
            sqlConn["user id"] = configDbClient.UserAuth;
            sqlConn["password"] = configDbClient.PasswordAuth;
            sqlConn["initial catalog"] = configDbClient.InstanceName;
            sqlConn["Connect Timeout"] = 1000;
            return sqlConn.ConnectionString;
        }

        /// <summary>
        /// Opens its own SqlConnection built from ConfigConnection instead of using UnitOfWork. The
        /// finally block closes the connection even when Open or Fill throws.
        /// </summary>
        public void GetAllData()
        {
            var con = new SqlConnection(ConnectionDataBaseStringBuilder(ConfigConnection));
            try
            {
                con.Open();
                SqlCommand command = new SqlCommand();
                command.Connection = con;
                command.CommandText = "SELECT " + _columnsPessoa + " FROM Pessoa";
                using (DbDataAdapter sda = new SqlDataAdapter(command))
                {
                    sda.Fill(new DataTable("table"));
                }
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Deletes the rows of six person tables for the people linked, through CREDENCIAL_PESSOA,
        /// to credentials whose number equals tag. All six deletes run as a single batch inside one
        /// UnitOfWork transaction. The CREDENCIAL row itself is not touched.
        /// </summary>
        void RemoverRegistroTeltevelPelaTag(string tag)
        {
            // A null, empty or blank tag returns before any transaction is opened.
            if (string.IsNullOrEmpty(tag) || string.IsNullOrWhiteSpace(tag)) return;
            var builder = new StringBuilder();
            UnitOfWork.BeginTransaction();
            try
            {
                // All six statements share this suffix and bind one @tag parameter, so the tag
                // value is never spliced into the SQL text.
                var suf = @" where CD_PESSOA in (select CD_PESSOA From CREDENCIAL_PESSOA where  CD_CREDENCIAL in (select CD_CREDENCIAL from dbo.credencial where nu_credencial = @tag));";

                builder.AppendLine(@"delete from ACESSO_PESSOA " + suf);
                builder.AppendLine(@"delete from REGRA_PESSOA  " + suf);
                builder.AppendLine(@"delete from USUARIO_SISTEMA_PESSOA  " + suf);
                builder.AppendLine(@"delete from HISTORICO_SITUACAO_PESSOA  " + suf);
                builder.AppendLine(@"delete from CREDENCIAL_PESSOA  " + suf);
                builder.AppendLine(@"delete from PESSOA  " + suf);
                UnitOfWork.ExecuteNonQuery(builder.ToString(), new[] { "tag" }, new object[] { tag });
                UnitOfWork.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Errors are logged together with the batch text, the transaction is rolled back
                // and the exception is not rethrown, so Sync goes on with the next vehicle.
                Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, $@"{ex.Message} : {builder}").ConfigureAwait(false);
                UnitOfWork.RollbackTransaction();
            }
        }

        /// <summary>
        /// Works the same way as the tag variant, but picks people whose NM_PESSOA equals the plate
        /// with every underscore removed.
        /// </summary>
        void RemoverRegistroTeltevelPelaPlate(string plate)
        {
            if (string.IsNullOrEmpty(plate) || string.IsNullOrWhiteSpace(plate)) return;
            var builder = new StringBuilder();
            UnitOfWork.BeginTransaction();
            try
            {
                // This subquery reads PESSOA directly, so the person row stays selectable until
                // the last statement deletes it.
                var suf = @" where CD_PESSOA in (select CD_PESSOA From PESSOA where NM_PESSOA = @plate);";

                builder.AppendLine(@"delete from ACESSO_PESSOA " + suf);
                builder.AppendLine(@"delete from REGRA_PESSOA  " + suf);
                builder.AppendLine(@"delete from USUARIO_SISTEMA_PESSOA  " + suf);
                builder.AppendLine(@"delete from HISTORICO_SITUACAO_PESSOA  " + suf);
                builder.AppendLine(@"delete from CREDENCIAL_PESSOA  " + suf);
                builder.AppendLine(@"delete from PESSOA  " + suf);
                UnitOfWork.ExecuteNonQuery(builder.ToString(), new[] { "plate" }, new object[] { plate.Replace("_", string.Empty) });
                UnitOfWork.CommitTransaction();
            }
            catch (Exception ex)
            {
                Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, $@"{ex.Message} : {builder}").ConfigureAwait(false);
                UnitOfWork.RollbackTransaction();
            }
        }

        /// <summary>
        /// Because the deletes run before FetchTargetData, rows they removed are absent from
        /// TeltevelUsers. An active vehicle whose row was deleted therefore falls into the insert
        /// list, not the update list. This method adds the vehicle pseudo-users to the caller's
        /// dalnoVelUsers list, which must not be null.
        /// </summary>
        void Sync(List<BiometryDataUser> dalnoVelUsers, List<BiometryDataVehicle> dalnoVelVehicles, List<BiometryDataUserAccessControl> accessControls, object[] args)
        {
            if (dalnoVelVehicles?.Count > 0)
                dalnoVelVehicles.ForEach(v =>
                {
                    if (!string.IsNullOrEmpty(v.VEH_TAG)) RemoverRegistroTeltevelPelaTag(Utils.GetOnlyNumbers(v.VEH_TAG)); // remove o carro, ou moto baseado na tag caso exista qualquer uma das placas ou tag na base.
                    if (!string.IsNullOrEmpty(v.VEH_LICENSEPLATE)) RemoverRegistroTeltevelPelaPlate(v.VEH_LICENSEPLATE.Replace("_", string.Empty)); // remove o carro, ou moto baseado na placa caso exista qualquer uma das placa ou tag na base.
                }); // Excluir carros e motos primeiro, antes da inclusão e atualização.

            // Reads every Pessoa row, including rows already at situation 11, so inactive rows can
            // still be matched and updated.
            var data = FetchTargetData<Pessoa>(@"SELECT " + _columnsPessoa + @" FROM Pessoa");
            var dataUnit = FetchTargetData<EstruturaOrganizacional>(@"SELECT " + _columnstEstruturaOrganizacional + @" FROM ESTRUTURA_ORGANIZACIONAL ");

            // The result is an array indexed by UST_ID, which InsertData and UpdateData use to
            // find a unit by name.
            var teltevelTree = ConvertTree(dataUnit.OfType<EstruturaOrganizacional>());
            var TeltevelUsers = data.OfType<Pessoa>().ToList();

            var newUsers = new List<BiometryDataUser>();
            var updateUsers = new List<BiometryDataUser>();
            var inactives = new List<string>();

            // Each vehicle is appended to the user list as a pseudo-user with UST_ID "7", so the
            // same insert, update and inactivate path handles it.
            if (dalnoVelVehicles?.Count > 0)
                dalnoVelVehicles.ForEach(v =>
                {
                    // Finds an existing row by plate, ignoring underscores on both sides. Its
                    // TX_CAMPO10, with "CNTT_V_" stripped, becomes USR_BIOIDREF for
                    // GetHashCodeUser. With no match, USR_BIOIDREF is empty.
                    var teltevelUser = TeltevelUsers.FirstOrDefault(f => f.NM_PESSOA?.Replace("_", string.Empty) == v.VEH_LICENSEPLATE?.Replace("_", string.Empty));
                    // Adds each vehicle to the same list the caller passed in, so the loop below
                    // sees people and vehicles together.
                    dalnoVelUsers.Add(new BiometryDataUser()
                    {
                        USR_BIOIDREF = teltevelUser != null ? teltevelUser.TX_CAMPO10?.Replace(@"CNTT_V_", string.Empty) : string.Empty,
                        //Old usr id veiculos é igual ao current, igual a lógica por usuário.
                        USR_ID = v.VEH_ID,
                        USR_ACTIVE = v.VEH_ACTIVE,
                        USR_FIRSTNAME = v.VEH_LICENSEPLATE,
                        USR_TAG = v.VEH_TAG,
                        //Colocado um valor abstrato
                        UST_ID = "7"

                    });
                });


            foreach (var user in dalnoVelUsers)
            {
                // Entries with a blank USR_ID are never inserted, updated or inactivated. Because
                // they get no HashCodeUser, the orphan scan below cannot match them either.
                if (string.IsNullOrEmpty(user.USR_ID) || string.IsNullOrWhiteSpace(user.USR_ID)) continue;

                // Names longer than 140 characters are cut to 140, and accents are removed.
                user.USR_FIRSTNAME = user.FullName?.Length > 140 ? Utils.RemoveAccent(user.FullName?.Substring(0, 140)) : Utils.RemoveAccent(user.FullName);
                user.USR_LASTNAME = string.Empty;

                // Stored tags keep only what GetOnlyNumbers returns, which is the same form
                // RemoverRegistroTeltevelPelaTag receives for vehicles.
                if (!string.IsNullOrEmpty(user.USR_TAG)) user.USR_TAG = Utils.GetOnlyNumbers(user.USR_TAG);

                // An entry counts as a vehicle exactly when its USR_ID equals some VEH_ID in the
                // feed.
                var v = dalnoVelVehicles?.FirstOrDefault(vehicle => vehicle.VEH_ID == user.USR_ID);
                var isVehicle = v != null;

                // Vehicles get the prefix "CNTT_V_" and people get "CNTT_P_". People get their
                // UST_ID from the role mapping, while vehicles keep the "7" set above.
                var prefixUser = $"CNTT_{(isVehicle ? "V" : "P")}_";
                if (!isVehicle) user.UST_ID = GetLTypeTeltevel(user.ROL_ID).ToString();

                // The code is both saved on the user and used as the lookup key. InsertData writes
                // it to TX_CAMPO10, and UpdateData, RemoveData and the orphan scan all find rows
                // by it.
                var codigo = user.HashCodeUser = BiometryUtils.GetHashCodeUser(user.USR_BIOIDREF, user.USR_ID, 50, prefixUser, prefixUser);

                var userInTeltevel = TeltevelUsers.FirstOrDefault(f => f.TX_CAMPO10 == codigo);
                // An inactive entry is marked for inactivation only when no active entry in the
                // list has the same USR_ID. For example, if the feed holds id "A" twice, once
                // inactive and once active, "A" is not inactivated and its active entry continues
                // below. Inactive entries are never inserted or updated.
                if (user.IsActive == false)
                {
                    if (!dalnoVelUsers.Any(f => f.IsActive && f.USR_ID == user.USR_ID))
                        inactives.Add(user.HashCodeUser);

                    continue;
                }
                if (userInTeltevel == null)
                {
                    newUsers.Add(user);
                }
                else
                {
                    // UpdateData binds CD_PESSOA as @nextId to link a credential to this row.
                    user.IdSource = userInTeltevel.CD_PESSOA.ToString();
                    // && binds before ||, so a name change alone always queues an update. A tag
                    // change queues one only when the new tag is not null and the stored
                    // TX_CAMPO05 is not "0".
                    if (user.FullName != userInTeltevel.NM_PESSOA || user.USR_TAG != userInTeltevel.TX_CAMPO05 && user.USR_TAG != null && userInTeltevel.TX_CAMPO05 != "0")
                    {
                        updateUsers.Add(user);
                    }
                }
            }


            // The orphan scan runs only when no args were passed. It skips rows already at 11 and
            // rows whose TX_CAMPO10 lacks "CNTT_", so rows that were not written with a CNTT_ code
            // are left alone.
            if (TeltevelUsers != null && (args == null || args.Count() == 0))
            {
                foreach (var userTeltevel in TeltevelUsers.Where(m => m.CD_SITUACAO_PESSOA != 11))
                {
                    if (!string.IsNullOrEmpty(userTeltevel.TX_CAMPO10) &&
                        userTeltevel.TX_CAMPO10.IndexOf(@"CNTT_") > -1)
                    {
                        // This depends on HashCodeUser having been set for every entry in the loop
                        // above. Any CNTT_ row whose code matches no feed entry is inactivated.
                        var syncedUser = dalnoVelUsers.FirstOrDefault(u => u.HashCodeUser == userTeltevel.TX_CAMPO10);
                        if (syncedUser == null)
                            inactives.Add(userTeltevel.TX_CAMPO10);
                    }
                }
            }



            // Inserts run before updates, and updates before inactivation. Each insert reads
            // GetMax again, so new ids follow the order of newUsers.
            newUsers?.ForEach(user => { InsertData(teltevelTree, user, dalnoVelVehicles); });
            updateUsers?.ForEach(user => { UpdateData(teltevelTree, user, dalnoVelVehicles); });
            if (inactives?.Count > 0) RemoveData(inactives);
        }

        /// <summary>
        /// Inserts one PESSOA row with an explicit id and, for vehicles, the credential rows.
        /// Errors are logged and swallowed, so the next user is still processed. No transaction
        /// wraps the two batches, so the PESSOA insert can remain even when the credential batch
        /// fails.
        /// </summary>
        void InsertData(Dictionary<decimal, string>[] teltevelTree, BiometryDataUser newUser, List<BiometryDataVehicle> vehicles)
        {
            var defaultOrg = 1;
            try
            {
                // The next id is the current maximum plus one. For example, a maximum of 120 gives
                // 121, which is used for both cd_pessoa and nu_matricula.
                var nextId = GetMax<decimal>(@"cd_pessoa", @"PESSOA");
                nextId++;
                // For people, UST_ID holds a value from GetLTypeTeltevel (1, 2, 3, 4 or 6);
                // vehicles carry "7".
                var perfil = Convert.ToInt32(newUser.UST_ID);
                decimal? org = null;
                // UST_ID indexes the tree array directly. ConvertTree fills only slots 1, 2, 3, 4,
                // 6 and 7; a null slot matches no unit, and a value of 8 or more throws, and the
                // catch logs the error.
                foreach (var row in teltevelTree[perfil] ?? new Dictionary<decimal, string>())
                    if (row.Value == newUser.CNU_NAME)
                    {
                        // The first unit in the slot whose name equals CNU_NAME supplies the
                        // organization id.
                        org = row.Key;
                        break;
                    }

                // When no unit name matches, or the slot is null, the row goes to organization 1.
                if (!org.HasValue) org = defaultOrg;

                // Traced through the checks below, perfil 1 gives 1, perfil 2 gives 3, perfil 3
                // gives 1, perfil 4 or 6 gives 4, and perfil 7 gives 2.
                var perfilacesso = 1;
                //Realiza o mapeamento do perfil de acesso do biembyDoor para o perfil de acesso do teltevel.
                if (perfil > 3)
                    perfilacesso = 4;
                if (perfil == 7)//Vehicle
                    perfilacesso = 2;
                if (perfil == 2)//Master
                    perfilacesso = 3;


                // These values fill tx_campo01 to tx_campo04. They stay empty for people, and for
                // vehicles not found in the list.
                string carro = string.Empty;
                string marca = string.Empty, modelo = string.Empty, cor = string.Empty;

                var cargo = newUser.UMT_NAME;
                // Here a vehicle is recognized by UST_ID "7", the value Sync gave every vehicle
                // pseudo-user.
                var isVehicle = newUser.UST_ID == "7";

                if (isVehicle)
                {
                    var v = vehicles != null ? vehicles.FirstOrDefault(vehicle => vehicle.VEH_ID == newUser.USR_ID) : null;
                    if (v != null)
                    {
                        carro = "CARRO";
                        marca = v.VEH_MAKE;
                        modelo = v.VEH_MODEL;
                        cor = v.VEH_COLOR;
                    }
                }


                // IDENTITY_INSERT is switched on around the insert so the computed id can be
                // written to cd_pessoa. New rows get cd_situacao_pessoa 10, which the orphan scan
                // does not skip, since it skips only 11.
                var sql = $@"
                        SET IDENTITY_INSERT dbo.PESSOA  ON;
            insert into dbo.PESSOA
                (cd_pessoa, nu_matricula, nm_pessoa, cd_situacao_pessoa, cd_estrutura_organizacional, cd_estrutura_org_empresa,
                ds_senha, tp_master, fl_reentrada, fl_quebra_sequencia, fl_dispensa_senha, fl_dispensa_digital, fl_autorizador_excepcional, cd_perfil_acesso,
                tx_campo01, tx_campo02, tx_campo03, tx_campo04, tx_campo05, tx_campo10, fl_bloq_por_provisorio, tp_condicao_situacao,
                fl_requer_autorizador, tp_carrega_biometria)
                        values
                            (@nextId, @nextId, @nomePessoa, 10, @org, 1,
                               '', 0, 0, 0, 0, 0, 0, @perfilacesso,
                               @carro, @marca, @modelo, @cor, @cargo, @codeCNTT, 0, 0, 0, 0);
            SET IDENTITY_INSERT dbo.PESSOA OFF;                               
                        ";

                var names = new List<string>();
                var values = new List<object>();
                names.Add(@"nextId");
                values.Add(nextId);
                names.Add(@"nomePessoa");
                values.Add(newUser.FullName);
                names.Add(@"org");
                values.Add(org);
                names.Add(@"perfilacesso");
                values.Add(perfilacesso);
                names.Add(@"carro");
                values.Add(carro);
                names.Add(@"marca");
                values.Add(marca);
                names.Add(@"modelo");
                values.Add(modelo);
                names.Add(@"cor");
                values.Add(cor);
                names.Add(@"cargo");
                // tx_campo05 receives the tag when there is one, and UMT_NAME otherwise. Sync
                // later compares this column with USR_TAG.
                values.Add(!string.IsNullOrEmpty(newUser.USR_TAG) ? newUser.USR_TAG : cargo);
                names.Add("codeCNTT");
                values.Add(newUser.HashCodeUser);

                UnitOfWork.ExecuteNonQuery(sql, names.ToArray(), values.ToArray());

                // Every statement requires @tipo = 7, so for people this batch changes nothing.
                // For a vehicle it creates the credential if its number is absent and links it to
                // the new person. It then renumbers every credential carrying that number to
                // @antitag, and finally gives the number back to the top 1 credential linked to a
                // person with this code.
                sql = $@"
                insert into dbo.CREDENCIAL(CD_TIPO_CREDENCIAL, CD_ESTRUTURA_ORGANIZACIONAL, TP_TECNOLOGIA, NU_CREDENCIAL, FL_PERMANENTE, FL_BLOQUEADA, TP_MASTER,
                                FL_REENTRADA, FL_DISPONIVEL_USO, FL_DISPENSA_SENHA, FL_SUPERVISOR_EQUIPAMENTO, FL_CREDENCIAL_PUBLICA)
                            SELECT  4, 1, 5, @tag, 1, 0, 0, 0, 1, 0, 0, 0
                            where @tipo = 7 and @tag is not null and not exists(select * from dbo.credencial where nu_credencial = @tag);

                insert into dbo.CREDENCIAL_PESSOA(CD_CREDENCIAL, CD_PESSOA, DT_INICIO, FL_PERMANENTE, TP_TECNOLOGIA)
                            select cd_credencial, @nextId, current_timestamp,1,5
                            FROM dbo.CREDENCIAL c
                            where @tipo = 7 and nu_credencial = @tag and not exists(select * from dbo.CREDENCIAL_PESSOA cp where cp.cd_credencial = c.cd_credencial and cp.cd_pessoa = @nextId);

                update dbo.CREDENCIAL
                set nu_credencial = @antitag
                                 where nu_credencial = @tag and @tipo = 7;

                update dbo.CREDENCIAL
                set nu_credencial = @tag
                             where @tipo = 7 and cd_credencial in (select top 1 c.cd_Credencial from dbo.CREDENCIAL_PESSOA c, dbo.PESSOA p where c.cd_pessoa = p.cd_pessoa and p.tx_campo10 = @codeCNTT);
                            ";

                names.Clear();
                values.Clear();
                names.Add(@"nextId");
                values.Add(nextId);
                names.Add(@"tipo");
                values.Add(perfil);
                names.Add(@"antitag");
                // The value is the negative count of milliseconds since 1970, taken from local
                // time; for example, 5000 ms gives -5000. Being negative, it can never equal a
                // digits-only tag.
                values.Add(Convert.ToInt64(DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds) * -1);
                names.Add("tag");
                values.Add(!string.IsNullOrEmpty(newUser.USR_TAG) ? newUser.USR_TAG : null);
                names.Add("codeCNTT");
                values.Add(newUser.HashCodeUser);

                UnitOfWork.ExecuteNonQuery(sql, names.ToArray(), values.ToArray());
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown.
                Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Updates the name, tag and organization of the row whose TX_CAMPO10 equals the user's
        /// code. Vehicles with a tag other than "0" also get the same credential create, link and
        /// renumber steps as InsertData. Errors are logged and swallowed.
        /// </summary>
        void UpdateData(Dictionary<decimal, string>[] teltevelTree, BiometryDataUser user, List<BiometryDataVehicle> vehicles)
        {
            var defaultOrg = 1;
            try
            {
                var perfil = Convert.ToInt32(user.UST_ID);

                decimal? org = null;
                // Uses the same unit lookup as InsertData, with organization 1 as the fallback.
                foreach (var row in teltevelTree[perfil] ?? new Dictionary<decimal, string>())
                    if (row.Value == user.CNU_NAME)
                    {
                        org = row.Key;
                        break;
                    }

                if (!org.HasValue) org = defaultOrg;

                var sql = $@"
                            insert into dbo.CREDENCIAL(CD_TIPO_CREDENCIAL, CD_ESTRUTURA_ORGANIZACIONAL, TP_TECNOLOGIA, NU_CREDENCIAL, FL_PERMANENTE, FL_BLOQUEADA, TP_MASTER,
                                FL_REENTRADA, FL_DISPONIVEL_USO, FL_DISPENSA_SENHA, FL_SUPERVISOR_EQUIPAMENTO, FL_CREDENCIAL_PUBLICA)
                            SELECT  4, 1, 5, @tag, 1, 0, 0, 0, 1, 0, 0, 0
                            where @tipo = 7 and @tag <> '0' and not exists(select * from dbo.credencial where nu_credencial = @tag);

            insert into dbo.CREDENCIAL_PESSOA(CD_CREDENCIAL, CD_PESSOA, DT_INICIO, FL_PERMANENTE, TP_TECNOLOGIA)
                            select cd_credencial, @nextId, current_timestamp,1,5
                            FROM dbo.CREDENCIAL c
                            where @tipo = 7 and @tag <> '0' and nu_credencial = @tag and not exists(select * from dbo.CREDENCIAL_PESSOA cp where cp.cd_credencial = c.cd_credencial and cp.cd_pessoa = @nextId);

            update dbo.PESSOA
             set nm_pessoa = @nomePessoa, tx_campo05 = @tag, cd_estrutura_organizacional = @org
                             where tx_campo10 = @codeCNTT;

            update dbo.CREDENCIAL
            set nu_credencial = @antitag
                             where nu_credencial = @tag and @tipo = 7;

            update dbo.CREDENCIAL
            set nu_credencial = @tag
                             where @tipo = 7 and cd_credencial in (select top 1 c.cd_Credencial from dbo.CREDENCIAL_PESSOA c, dbo.PESSOA p where c.cd_pessoa = p.cd_pessoa and p.tx_campo10 = @codeCNTT);
                            ";

                var names = new List<string>();
                var values = new List<object>();
                names.Add(@"nextId");
                // IdSource holds the CD_PESSOA that Sync copied as a string, so the credential
                // link goes to the existing row.
                values.Add(user.IdSource);
                names.Add(@"tipo");
                // @tipo receives the UST_ID string, which is "7" for vehicles.
                values.Add(user.UST_ID);
                names.Add(@"org");
                values.Add(org);
                names.Add(@"antitag");
                values.Add(Convert.ToInt64(DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds) * -1);
                names.Add(@"nomePessoa");
                values.Add(user.FullName);
                names.Add("codeCNTT");
                values.Add(user.HashCodeUser);
                names.Add("tag");
                // When there is no tag, "0" is stored. Sync reads a stored "0" in TX_CAMPO05 as
                // "no tag" and skips tag-only updates for that row; no credential is created or
                // linked for it.
                values.Add(!string.IsNullOrEmpty(user.USR_TAG) ? user.USR_TAG : "0");

                UnitOfWork.ExecuteNonQuery(sql, names.ToArray(), values.ToArray());
            }
            catch (Exception ex)
            {
                Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Inactivates rows by setting cd_situacao_pessoa to 11; the rows are kept, not deleted.
        /// The codes are written into the SQL as literals rather than bound as parameters.
        /// </summary>
        void RemoveData(List<string> removes)
        {
            try
            {
                // The fixed first entry keeps the IN list from ever being empty, so the statement
                // stays valid SQL.
                var codeList = "'zzz@zzz'";
                // Single quotes are doubled inside each literal. For example, the codes CNTT_P_1
                // and O'X give 'zzz@zzz','CNTT_P_1','O''X'.
                if (removes?.Count > 0) codeList += "," + string.Join(",", removes.Select(code => @"'" + code?.Replace("'", "''") + @"'"));
                var sql = $@"
                update dbo.PESSOA set cd_situacao_pessoa = 11 where tx_campo10 in ({codeList})
                            ";
                UnitOfWork.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Builds an eight-slot array indexed by UST_ID. The root is the first unit with no parent,
        /// and each filled slot comes from the root child with a given NU_ESTRUTURA: slot 1 from
        /// "1", 2 from "3", 3 from "6", 4 from "5", 6 from "4" and 7 from "2". Slots 0 and 5 stay
        /// null.
        /// </summary>
        private Dictionary<decimal, string>[] ConvertTree(IEnumerable<EstruturaOrganizacional> teltevelTree)
        {
            var result = new Dictionary<decimal, string>[8];

            var root = teltevelTree.FirstOrDefault(x => !x.CD_ESTRUTURA_RELACIONADA.HasValue);
            root.childs = ScanChilds(root, teltevelTree);

            result[1] = MapUnitToOrg(root.childs.FirstOrDefault(x => x.NU_ESTRUTURA == @"1"));
            result[2] = MapUnitToOrg(root.childs.FirstOrDefault(x => x.NU_ESTRUTURA == @"3"));
            result[3] = MapUnitToOrg(root.childs.FirstOrDefault(x => x.NU_ESTRUTURA == @"6"));
            result[4] = MapUnitToOrg(root.childs.FirstOrDefault(x => x.NU_ESTRUTURA == @"5"));
            result[6] = MapUnitToOrg(root.childs.FirstOrDefault(x => x.NU_ESTRUTURA == @"4"));
            result[7] = MapUnitToOrg(root.childs.FirstOrDefault(x => x.NU_ESTRUTURA == @"2"));

            return result;
        }

        private IEnumerable<EstruturaOrganizacional> ScanChilds(EstruturaOrganizacional root, IEnumerable<EstruturaOrganizacional> teltevelTree)
        {
            // Attaches children recursively by parent id and stops at units that have none. Parent
            // links must form a tree, since a cycle would recurse without end.
            var childs = teltevelTree.Where(x => x.CD_ESTRUTURA_RELACIONADA == root.CD_ESTRUTURA_ORGANIZACIONAL);
            if (childs.Count() > 0) { foreach (var child in childs) { child.childs = ScanChilds(child, teltevelTree); } }
            return childs;
        }

        private Dictionary<decimal, string> MapUnitToOrg(EstruturaOrganizacional unit)
        {
            try
            {
                // A missing child unit gives a null slot, which InsertData and UpdateData treat as
                // empty.
                if (unit == null) return null;

                Dictionary<decimal, string> organizations = new Dictionary<decimal, string>();

                // Collects units exactly two levels below the slot unit; their names are what
                // CNU_NAME is compared against. Units at other depths are not included.
                foreach (var child in unit.childs)
                {
                    foreach (var organization in child.childs)
                    {
                        // Add throws on a repeated id; the catch rethrows it, so the error leaves
                        // ConvertTree and Sync.
                        organizations.Add(organization.CD_ESTRUTURA_ORGANIZACIONAL, organization.NM_ESTRUTURA);
                    }
                }

                return organizations;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        bool IsVisitor(BiometryDataUser user)
        {
            // Returns true when the role maps to 1, which includes null, empty and unlisted roles.
            return GetLTypeTeltevel(user?.ROL_ID) == 1;
        }

        /// <summary>
        /// Maps role ids to 1, 2, 3, 4 or 6, and any null, empty or unlisted id maps to 1. It never
        /// returns 7, so people never trigger the vehicle-only credential SQL.
        /// </summary>
        int GetLTypeTeltevel(string rolIdOrCgtId)
        {
            if (!string.IsNullOrEmpty(rolIdOrCgtId))
                switch (rolIdOrCgtId)
                {

                    case @"e33a7895-2513-11e7-a05c-6c0b8496fd45":
                    case @"fb490118-32df-4a90-b17e-d356acfa8114":
                        return 4;//Agendamento
                    case @"4aea5f8e-5ab4-4a9a-8627-f39bc97da7ba":
                    case @"709c3f40-edfd-11e6-9e44-6c0b8496fd45":
                        return 2;//Veiculo
                    case @"eb815857-2513-11e7-a05c-6c0b8496fd45":
                    case @"e0a9ad56-e0cf-11e7-8b0f-6c0b8496fd45":
                        return 6;//Operacional
                    case @"f347e0f2-2513-11e7-a05c-6c0b8496fd45":
                    case @"60497799-7afd-11e8-8edb-986018576d1d":
                    case @"487cbe56-7afa-11e8-8edb-986018576d1d":
                    case @"321e5525-c9df-11e9-ac51-bc09f8c2e227":
                    case @"b9a3a3a4-7afa-11e8-8edb-986018576d1d":
                        return 3; //Master                        
                    case @"17b4bb3b-bdad-11e7-b2d7-6c0b8496fd45":
                    case @"a9134b12-fcea-4d3c-8776-d752b0954aa8":
                    case @"047ccb48-aa2d-47f3-a626-66faf8da4e9a":
                    case @"a849ffe1-579e-4c85-a78e-369224bad8e4":
                    case @"d4acba18-5851-11e7-b2e2-6c0b8496fd45":
                        return 1;
                }
            return 1;
        }


        /// <summary>
        /// Public and static, so every instance shares it, and so can any other code that locks on
        /// it.
        /// </summary>
        public static object lock_user = new object();




    }
}
