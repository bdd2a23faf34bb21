/*
 * Copies condominium users into the integracao_externa table of the access-control database and
 * later reports their exit times back to the guestbook API. Each run of DoExecuteAsync fetches the
 * users and reads the company CNPJ from the plugin settings. SyncUsers then creates or updates one
 * row per active user, keyed by a hashed n_folha, flags rows for deletion through excluir_pessoa,
 * and saves the rows. Users with a tag are also written to temp_registro_saida_dalnovel, which two
 * process-wide timers poll. The first timer links each temp row to its PESSOAS id by tag; the
 * second copies an access-event time, sends filled rows to the guestbook API and deletes them, so
 * it can only match rows the first has already linked.
 */
using DevExpress.Xpo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.Model.AccessControl;
using NorviLio.AcessoNET.Tables;
using Module.Common.NorviLio;
using Module.Common;
using Win.Common.API;

namespace NorviLio.AcessoNET
{
    #region Sync Data
    public sealed class Main : ProcessData
    {
        #region Members
        /// <summary>
        /// Shared by every instance; once set, later runs never create it again.
        /// </summary>
        private static Timer _timerAtualizaID_PESSOA_tabelaTEMP;
        private static Timer _timerAtualizaDATA_SAIDA_tabelaTEMP;

        /// <summary>
        /// Plugin settings loaded fresh on each run; only the company CNPJ is taken from it.
        /// </summary>
        private BiometryPluginCondo LocalData { get; set; }
        private ApiPluginCondo _api { get; set; }
        /// <summary>
        /// Written into empresa_cnpj of every new or updated row, cut to 20 characters.
        /// </summary>
        private string EMPRESA_CNPJ { get; set; }
        /// <summary>
        /// Column list for the select in SyncUsers, so FetchTargetData loads these fields of each
        /// integracao_externa row.
        /// </summary>
        private string _columnstUser = "n_folha ,n_identificador, rg, cpf, nome, empresa_cnpj, horario_nome, nivel_nome, estado, classificacao, validade_data_ini, validade_hora_ini, validade_data_fim ,validade_hora_fim, obs, estrutura_codigo, email, rg_exped, rg_ssp, n_provisorio, provisorio_inicio, provisorio_fim, filtro1, filtro2, filtro3, filtro4, foto, excluir_pessoa, leitura_status, leitura_data, leitura_resposta, filtro5, n_pis, endereco, bairro, cidade, uf, cep, telefone, celular, nome_pai, nome_mae, nascimento, sexo_masculino, naturalidade, nacionalidade, estado_civil, master, nao_digital, refeicao_controle, refeicao_valor_unico, refeicao_tabela, refeicao_conta_corrente, data_inclusao";
        /// <summary>
        /// Size passed to BiometryUtils.GetHashCodeUser when building each user's n_folha key.
        /// </summary>
        private int _sizeKey = 20;
        /// <summary>
        /// Full names longer than this are cut to their first 100 characters before accents are
        /// removed.
        /// </summary>
        private int _maxLengthName = 100;
        #endregion

        #region Constructor
        public Main(string endpointUrl, string conId, string pluginCondoId, string hubUrl, AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection, bool forceSync = false)
            : base(endpointUrl, conId, pluginCondoId, hubUrl, authenticationTicket, configConnection, forceSync)
        {
        }
        #endregion

        #region Functions Manual Sync
        /// <summary>
        /// Timer callback that fires at once and then every 10 seconds. It fills
        /// ID_PESSOA_ACESSO_NET for temp rows that still lack it, taking the PESSOAS row with the
        /// same N_IDENTIFICADOR. RunAtualizaDATA_SAIDA joins on that id, so a tag with no person
        /// yet stays null and is retried on the next tick.
        /// </summary>
        private async void RunAtualizaID_PESSOA(object state)
        {
            try
            {
                // The IF EXISTS guard turns a tick that arrives before the table is created into a
                // no-op rather than a SQL error.
                UnitOfWork.ExecuteNonQuery("IF EXISTS (SELECT * FROM sysobjects WHERE name='temp_registro_saida_dalnovel' and xtype='U')" +
                                             "UPDATE dbo.temp_registro_saida_dalnovel SET ID_PESSOA_ACESSO_NET = PESSOAS.ID\r\n" +
	                                         "FROM dbo.temp_registro_saida_dalnovel INNER JOIN PESSOAS \r\n" +
	                                         "ON dbo.temp_registro_saida_dalnovel.N_IDENTIFICADOR = PESSOAS.N_IDENTIFICADOR \r\n" +
	                                         "AND dbo.temp_registro_saida_dalnovel.ID_PESSOA_ACESSO_NET IS NULL");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, since an exception leaving this async void
                // timer callback has no caller to catch it.
                await Win.Common.Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, ex);
            }
        }

        /// <summary>
        /// Timer callback that starts 3 seconds after the first one, then runs every 10 seconds. It
        /// stamps exit times, sends the stamped rows to the guestbook API and removes them from the
        /// temp table.
        /// </summary>
        private async void RunAtualizaDATA_SAIDA(object state)
        {
            List<GuestbookItemUpdatableDateOutClient> _registersOutDate = new List<GuestbookItemUpdatableDateOutClient>();
            try
            {
                // Rows with no exit time yet get DATA plus dbo.fn_hora_segundos(HORA), taken from
                // an EVENTOS_ACESSOS row of the linked person whose TIPO_ACESSO is 2; rows with no
                // linked person cannot match.
                UnitOfWork.ExecuteNonQuery("IF EXISTS (SELECT * FROM sysobjects WHERE name='temp_registro_saida_dalnovel' and xtype='U')" +
                                             "UPDATE dbo.temp_registro_saida_dalnovel SET DATA_HORA_SAIDA = (DATA + dbo.fn_hora_segundos(HORA))\r\n" +
	                                         "FROM dbo.temp_registro_saida_dalnovel INNER JOIN EVENTOS_ACESSOS\r\n" +
	                                         "ON EVENTOS_ACESSOS.PESSOA_ID = dbo.temp_registro_saida_dalnovel.ID_PESSOA_ACESSO_NET\r\n" +
	                                         "AND DATA_HORA_SAIDA IS NULL\r\n" +
	                                         "AND TIPO_ACESSO = 2");

                // Only rows that now have an exit time are read; each becomes one guestbook item
                // keyed by USR_ID.
                XPCollection registrosSaida = FetchTargetData<temp_registro_saida_dalnovel>("IF EXISTS (SELECT * FROM sysobjects WHERE name='temp_registro_saida_dalnovel' and xtype='U')" +
                                                                        "SELECT USR_ID, N_FOLHA, N_IDENTIFICADOR, ID_PESSOA_ACESSO_NET, DATA_HORA_SAIDA FROM dbo.temp_registro_saida_dalnovel WHERE DATA_HORA_SAIDA IS NOT NULL");
                foreach (temp_registro_saida_dalnovel item in registrosSaida)
                    _registersOutDate.Add(new GuestbookItemUpdatableDateOutClient()
                    {
                        CGV_ID = item.USR_ID,
                        CGB_DATEOUT = Convert.ToDateTime(item.DATA_HORA_SAIDA)
                    });

                // When no row has an exit time, the API is not called and the finally block
                // deletes nothing.
                if (_registersOutDate?.Count > 0)
                {
                    await new ApiCondoGuestBook(AuthenticationTicket).PutDateOutGuestbook(_registersOutDate);
                }
            }
            catch (Exception ex)
            {
                await Win.Common.Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, ex);
            }
            finally
            {
                // Runs even when the PUT or the select threw, so every row already gathered into
                // the list is deleted whether or not the API accepted it; quotes in USR_ID are
                // doubled to keep the literal intact.
                foreach (GuestbookItemUpdatableDateOutClient item in _registersOutDate)
                    UnitOfWork.ExecuteNonQuery($"DELETE FROM dbo.temp_registro_saida_dalnovel WHERE USR_ID = '{item.CGV_ID?.Replace("'", "''")}'");
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Called at the end of SyncUsers with the tagged rows, after the user rows are saved.
        /// </summary>
        private void createRegisterTempTable(ArrayList registersToPutDateOut)
        {
            // The table has to exist before Save below writes temp_registro_saida_dalnovel rows
            // into it. Column sizes match the truncation done in SyncUsers, for example a
            // 25-character tag is cut to its first 20.
            UnitOfWork.ExecuteNonQuery("IF NOT EXISTS (SELECT * FROM sysobjects WHERE name='temp_registro_saida_dalnovel' and xtype='U')" +
                                            "CREATE TABLE dbo.temp_registro_saida_dalnovel (\r\n" +
                                                "USR_ID\t\t\t\t\tVARCHAR(36) NOT NULL,\r\n" +
		                                        "N_FOLHA\t\t\t\t\tVARCHAR(20) NOT NULL,\r\n" +
		                                        "N_IDENTIFICADOR\t\t\tVARCHAR(20) NOT NULL,\r\n" +
		                                        "ID_PESSOA_ACESSO_NET\tINT\t\t\t\tNULL,\r\n" +
		                                        "DATA_HORA_SAIDA\t\t\tDATETIME\t\tNULL\r\n" +
                                            ")");

            Save(registersToPutDateOut);

            // The timers go on after this run has disposed its unit of work, so they run on an
            // instance of their own, whose unit of work stays open for them; they are static, one
            // pair for the process, as each run may come on a new instance.
            var saidas = _timerAtualizaID_PESSOA_tabelaTEMP != null ? null : new Main(EndpointUrl, ConId, PluginCondoId, HubUrl, AuthenticationTicket, ConfigConnection);
            // On later runs the timers already exist, saidas stays null and no extra instance is
            // set up.
            saidas?.InitData();
            // Fires immediately, then every 10 seconds, so person ids are linked before the
            // exit-time timer's first tick 3 seconds later.
            if (_timerAtualizaID_PESSOA_tabelaTEMP == null) _timerAtualizaID_PESSOA_tabelaTEMP = new Timer(saidas.RunAtualizaID_PESSOA, null, 0, 10000);
            if (_timerAtualizaDATA_SAIDA_tabelaTEMP == null) _timerAtualizaDATA_SAIDA_tabelaTEMP = new Timer(saidas.RunAtualizaDATA_SAIDA, null, 3000, 10000);
        }
        #endregion

        #region Functions Auto Sync

        /// <summary>
        /// One sync run: it downloads users and access controls, loads this plugin's settings for
        /// the CNPJ that each written row carries, and syncs users. SyncUsers is synchronous, so
        /// the base step starts only after the user rows, the deletion flags and the temp rows are
        /// written.
        /// </summary>
        protected override async Task<bool> DoExecuteAsync(object[] args = null)
        {
            BiometryData dataCondo = await FetchBiometryDataAsync(args);

            _api = new ApiPluginCondo(AuthenticationTicket);
            LocalData = await _api.GetPluginCondoAsync(base.ConId, PluginCondoId);
            EMPRESA_CNPJ = LocalData.BPN_AUX_EMP_CNPJ;

            SyncUsers(dataCondo.Users, dataCondo.AccessControls, args);

            return await base.DoExecuteAsync(args);
        }

        /// <summary>
        /// Works on the rows loaded from integracao_externa and fills three lists: keys to flag for
        /// deletion, rows to save, and temp rows for tagged users. When args has items, the sweep
        /// for rows absent from users is skipped, so only the given users are touched.
        /// </summary>
        private void SyncUsers(List<BiometryDataUser> users, List<BiometryDataUserAccessControl> accessControls, object[] args)
        {
            List<string> acessoNETUsersRemove = new List<string>();
            XPCollection acessNETUsers = FetchTargetData<integracao_externa>($"select {_columnstUser} from integracao_externa");
            ArrayList acessoNETModifieds = new ArrayList();
            ArrayList acessoNETUsersWithTAG = new ArrayList();

            users.ForEach(user =>
            {
                try
                {
                    // Key stored in n_folha and used for all matching below, built from
                    // USR_BIOIDREF and USR_ID.
                    user.HashCodeUser = BiometryUtils.GetHashCodeUser(user.USR_BIOIDREF, user.USR_ID, _sizeKey);

                    //Se o usuário está para ser removido, realiza o apagamento e pula para sincronizar o próximo
                    if (user.IsActive == false && !users.Any(f => f.IsActive && f.USR_ID == user.USR_ID))
                    {
                        acessoNETUsersRemove.Add(user.HashCodeUser);
                        return;
                    }

                    string userName = Utils.RemoveAccent(user.FullName?.Length > _maxLengthName ? user.FullName?.Substring(0, _maxLengthName) : user.FullName);

                    // An existing row matches either by the hash or by n_folha equal to the raw
                    // USR_BIOIDREF; a row found the second way gets the hash as its key in
                    // UpdateAcessoNETUser.
                    integracao_externa _acessoNETUser = acessNETUsers.OfType<integracao_externa>().FirstOrDefault(f => f.n_folha == user.HashCodeUser || f.n_folha.ToString() == user.USR_BIOIDREF);
                    if (_acessoNETUser == null)
                    {
                        // A second new entry with the same hash in one run is skipped, so only the
                        // first creates a row and a temp row.
                        if (!acessoNETModifieds.OfType<integracao_externa>().Any(u => u.n_folha == user.HashCodeUser))
                        {
                            acessoNETModifieds.Add(NewAcessoNETUser(user));

                            if (!string.IsNullOrEmpty(user.USR_TAG))
                                acessoNETUsersWithTAG.Add(new temp_registro_saida_dalnovel(UnitOfWork)
                                {
                                    USR_ID = user.USR_ID,
                                    N_FOLHA = user.HashCodeUser,
                                    N_IDENTIFICADOR = user.USR_TAG?.Length > 20 ? user.USR_TAG?.Substring(0, 20) : user.USR_TAG
                                });
                        }
                    }
                    else
                    {
                        XpoExtensions.SetModified(ref _acessoNETUser);
                        _acessoNETUser = UpdateAcessoNETUser(_acessoNETUser, user);

                        if (!string.IsNullOrEmpty(user.USR_TAG))
                            acessoNETUsersWithTAG.Add(new temp_registro_saida_dalnovel(UnitOfWork)
                            {
                                USR_ID = user.USR_ID,
                                N_FOLHA = user.HashCodeUser,
                                N_IDENTIFICADOR = user.USR_TAG?.Length > 20 ? user.USR_TAG?.Substring(0, 20) : user.USR_TAG
                            });

                        // Added after its fields are overwritten, so Save writes the updated
                        // values.
                        acessoNETModifieds.Add(_acessoNETUser);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            });

            /**** REMOVE USUÁRIOS ****/
            if (acessNETUsers != null && (args == null || args.Count() == 0))
            {
                // Only rows whose n_folha starts with # or CNTT_ and matches no current user's
                // hash are flagged; rows with any other prefix are never removed by this sweep.
                foreach (integracao_externa acessoNETUser in acessNETUsers.OfType<integracao_externa>())
                {
                    if ((acessoNETUser.n_folha.StartsWith("#") || acessoNETUser.n_folha.StartsWith("CNTT_")) && !users.Any(f => f.HashCodeUser == acessoNETUser.n_folha))
                        acessoNETUsersRemove.Add(acessoNETUser.n_folha);
                }
            }

            if (acessoNETUsersRemove != null && acessoNETUsersRemove.Count > 0)
            {
                // Builds a quoted SQL list with quotes doubled; keys a and o'b give 'a','o''b'.
                string listUsers = string.Join(",", acessoNETUsersRemove.Select(f => $"'{f?.Replace("'", "''")}'"));
                // Rows are only flagged with excluir_pessoa = 1 here, not deleted.
                UnitOfWork.ExecuteNonQuery($"UPDATE integracao_externa SET excluir_pessoa = 1 where n_folha in ({listUsers})");
            }

            // New and updated rows are saved after the flag UPDATE, and temp rows are written only
            // after the users.
            Save(acessoNETModifieds);
            createRegisterTempTable(acessoNETUsersWithTAG);
        }

        /// <summary>
        /// Builds a new row bound to the current UnitOfWork; it is written to the database only
        /// when SyncUsers passes it to Save.
        /// </summary>
        private integracao_externa NewAcessoNETUser(BiometryDataUser user)
        {
            // The first extended item of each type is used. For both, BEU_VALUE_2 wins when not
            // empty, else BEU_VALUE_1 is used; values 'A' and '' give 'A'.
            var UserCA = user.extendedParamUserItems?.FirstOrDefault(F => F.BEU_TYPE == "Classificação");
            var UserAL = user.extendedParamUserItems?.FirstOrDefault(F => F.BEU_TYPE == "Nível de Acesso");

            string Fullname = Utils.RemoveAccent(user.FullName?.Length > _maxLengthName ? user.FullName?.Substring(0, _maxLengthName) : user.FullName);
            string Classe = !string.IsNullOrEmpty(UserCA?.BEU_VALUE_2) ? UserCA?.BEU_VALUE_2 : UserCA?.BEU_VALUE_1;
            string NivelAcesso = !string.IsNullOrEmpty(UserAL?.BEU_VALUE_2) ? UserAL?.BEU_VALUE_2 : UserAL?.BEU_VALUE_1;

            // Each text field is cut to a fixed width before saving; a 12-character CNA_ZIPCODE
            // keeps its first 10 characters, and a state longer than 2 keeps its first two.
            integracao_externa refObject = new integracao_externa
            (UnitOfWork)
            {
                n_folha = user.HashCodeUser,
                n_identificador = user.USR_TAG?.Length > 20 ? user.USR_TAG?.Substring(0, 20) : user.USR_TAG,
                nome = Fullname?.Length > _maxLengthName ? Fullname.Substring(0, _maxLengthName) : Fullname,
                email = user.USR_MAIL?.Length > 100 ? user.USR_MAIL.Substring(0, 100) : user.USR_MAIL,
                estado = 0,
                rg = user.USR_RG?.Length > 14 ? user.USR_RG?.Substring(0, 14) : user.USR_RG,
                cpf = user.USR_CPFCNPJ?.Length > 20 ? user.USR_CPFCNPJ?.Substring(0, 20) : user.USR_CPFCNPJ,
                empresa_cnpj = EMPRESA_CNPJ?.Length > 20 ? EMPRESA_CNPJ?.Substring(0, 20) : EMPRESA_CNPJ,
                classificacao = Classe?.Length > 50 ? Classe.Substring(0, 50) : Classe,
                endereco = user.ADDRESS?.Length > 100 ? user.ADDRESS.Substring(0, 100) : user.ADDRESS,
                bairro = user.CNA_NEIGHBORHOOD?.Length > 30 ? user.CNA_NEIGHBORHOOD?.Substring(0, 30) : user.CNA_NEIGHBORHOOD,
                cidade = user.CNA_CITY?.Length > 50 ? user.CNA_CITY?.Substring(0, 50) : user.CNA_CITY,
                uf = user.CNA_UF?.Length > 2 ? user.CNA_UF?.Substring(0, 2) : user.CNA_UF,
                cep = user.CNA_ZIPCODE?.Length > 10 ? user.CNA_ZIPCODE?.Substring(0, 10) : user.CNA_ZIPCODE,
                horario_nome = "<Por Nivel de Acesso>",
                nivel_nome = NivelAcesso?.Length > 50 ? NivelAcesso?.Substring(0, 50) : NivelAcesso,
                excluir_pessoa = false,
                leitura_status = false,
                sexo_masculino = (user.USR_GENDER == "M"),
                master = false,
                nao_digital = false,
                refeicao_conta_corrente = false,
                data_inclusao = DateTime.Now
            };

            // An empty classification or level falls back to "<Integração DalnoVel>", so these
            // columns are never left null or empty.
            refObject.classificacao = String.IsNullOrEmpty(refObject.classificacao) ? "<Integração DalnoVel>" : refObject.classificacao;
            refObject.nivel_nome = String.IsNullOrEmpty(refObject.nivel_nome) ? "<Integração DalnoVel>" : refObject.nivel_nome;
            return refObject;
        }

        /// <summary>
        /// Overwrites every mapped column with the same rules as NewAcessoNETUser and resets
        /// excluir_pessoa to false; a null row is returned unchanged.
        /// </summary>
        private integracao_externa UpdateAcessoNETUser(integracao_externa refObject, BiometryDataUser user)
        {
            if (refObject != null)
            {
                var UserCA = user.extendedParamUserItems?.FirstOrDefault(F => F.BEU_TYPE == "Classificação");
                var UserAL = user.extendedParamUserItems?.FirstOrDefault(F => F.BEU_TYPE == "Nível de Acesso");

                string Fullname = Utils.RemoveAccent(user.FullName?.Length > _maxLengthName ? user.FullName?.Substring(0, _maxLengthName) : user.FullName);
                string Classe = !string.IsNullOrEmpty(UserCA?.BEU_VALUE_2) ? UserCA?.BEU_VALUE_2 : UserCA?.BEU_VALUE_1;
                string NivelAcesso = !string.IsNullOrEmpty(UserAL?.BEU_VALUE_2) ? UserAL?.BEU_VALUE_2 : UserAL?.BEU_VALUE_1;

                // A row matched through USR_BIOIDREF is rekeyed here to the hash, so later runs
                // find it by the hash.
                refObject.n_folha = user.HashCodeUser;
                refObject.n_identificador = user.USR_TAG?.Length > 20 ? user.USR_TAG?.Substring(0, 20) : user.USR_TAG;
                refObject.nome = Fullname?.Length > _maxLengthName ? Fullname.Substring(0, _maxLengthName) : Fullname;
                refObject.email = user.USR_MAIL?.Length > 100 ? user.USR_MAIL.Substring(0, 100) : user.USR_MAIL;
                refObject.estado = 0;
                refObject.rg = user.USR_RG?.Length > 14 ? user.USR_RG?.Substring(0, 14) : user.USR_RG;
                refObject.cpf = user.USR_CPFCNPJ?.Length > 20 ? user.USR_CPFCNPJ?.Substring(0, 20) : user.USR_CPFCNPJ;
                refObject.empresa_cnpj = EMPRESA_CNPJ?.Length > 20 ? EMPRESA_CNPJ?.Substring(0, 20) : EMPRESA_CNPJ;
                refObject.classificacao = Classe?.Length > 50 ? Classe.Substring(0, 50) : Classe;
                refObject.endereco = user.ADDRESS?.Length > 100 ? user.ADDRESS.Substring(0, 100) : user.ADDRESS;
                refObject.bairro = user.CNA_NEIGHBORHOOD?.Length > 30 ? user.CNA_NEIGHBORHOOD?.Substring(0, 30) : user.CNA_NEIGHBORHOOD;
                refObject.cidade = user.CNA_CITY?.Length > 50 ? user.CNA_CITY?.Substring(0, 50) : user.CNA_CITY;
                refObject.uf = user.CNA_UF?.Length > 2 ? user.CNA_UF?.Substring(0, 2) : user.CNA_UF;
                refObject.cep = user.CNA_ZIPCODE?.Length > 10 ? user.CNA_ZIPCODE?.Substring(0, 10) : user.CNA_ZIPCODE;
                refObject.horario_nome = "<Por Nivel de Acesso>";
                refObject.nivel_nome = NivelAcesso?.Length > 50 ? NivelAcesso?.Substring(0, 50) : NivelAcesso;
                refObject.excluir_pessoa = false;
                refObject.leitura_status = false;
                refObject.sexo_masculino = (user.USR_GENDER == "M");
                refObject.master = false;
                refObject.nao_digital = false;
                refObject.refeicao_conta_corrente = false;
                // data_inclusao is reset to the current time on every update, not only on
                // creation.
                refObject.data_inclusao = DateTime.Now;

                refObject.classificacao = String.IsNullOrEmpty(refObject.classificacao) ? "<Integração DalnoVel>" : refObject.classificacao;
                // Same fallback as in NewAcessoNETUser, so an updated row never keeps an empty
                // classification or level.
                refObject.nivel_nome = String.IsNullOrEmpty(refObject.nivel_nome) ? "<Integração DalnoVel>" : refObject.nivel_nome;
            }
            return refObject;
        }

        #endregion
    }
    #endregion
}
