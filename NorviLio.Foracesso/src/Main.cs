/*
 * Synchronizes condominium users and vehicles into an external access-control service over HTTP.
 * Main plugs into the base ProcessData pipeline: DoExecuteAsync fetches the biometry data, runs
 * SyncUsers under a process-wide lock, then returns the base class's own DoExecuteAsync result.
 * SyncUsers first gets an OAuth password-grant token. On a run with no arguments it then replaces
 * the stored access points with the list the service returns. Next it turns vehicles into
 * user-like records and, for each visitor tag that has access points, checks the tag with
 * consultaIdentificacao and registers a visit whose expiry comes from the latest entry or exit.
 */
using Module.Common;
using Module.Common.NorviLio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Win.Common;

namespace NorviLio.Foracesso
{
    /// <summary>
    /// Body returned by consultaIdentificacao; status is kept as a string and compared to "200",
    /// "409" and "400" in SyncUsers.
    /// </summary>
    public class ConsultaIdentificacaoRetorno
    {
        public string identificacao { get; set; }
        public string status { get; set; }
        public string podeAssociar { get; set; }
    }

    /// <summary>
    /// Request body for consultaIdentificacao, holding one tag reduced by Utils.GetOnlyNumbers.
    /// </summary>
    public class ConsultaIdentificacao
    {
        public string identificacao { get; set; }
    }

    /// <summary>
    /// Response of the oauth/token call; token_type and access_token together become the
    /// Authorization header for every later request.
    /// </summary>
    public class Token
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public string scope { get; set; }
        public string jti { get; set; }
    }

    /// <summary>
    /// One element of the localAcesso list; loca_NOME and loca_ID are stored as BEP_VALUE_1 and
    /// BEP_VALUE_2 of an extended parameter of type "Locais".
    /// </summary>
    public class Locais
    {
        public string loca_NOME { get; set; }
        public int loca_ID { get; set; }
    }

    public class Main : ProcessData
    {
        /// <summary>
        /// Static, so SyncUsers runs one at a time across all Main instances in the process, not
        /// just per instance.
        /// </summary>
        public static object lock_user = new object();
        private int _sizeKey = 20;
        private string _serverAPI = string.Empty;
        private string _userAPI = string.Empty;
        private string _passAPI = string.Empty;
        private Win.Common.AuthResultTicket _ticket = null;

        public Main(string endpointUrl,
        string conId,
        string pluginCondoId,
        string hubUrl,
        Win.Common.AuthResultTicket authenticationTicket,
        ConfigGeralConnection configConnection,
        bool forceSync = false) : base(endpointUrl, conId, pluginCondoId, hubUrl, authenticationTicket, configConnection, forceSync)
        {
            // Server is the base address for every relative path used below, such as
            // "oauth/token", "localAcesso" and "visita".
            _serverAPI = configConnection.Server;

            // A trailing slash makes relative paths append to the base path; without it, Uri
            // resolution would replace the last path segment of the server address.
            if (!string.IsNullOrEmpty(_serverAPI) && !_serverAPI.EndsWith("/")) _serverAPI += "/";
            _userAPI = configConnection.UserAuth;
            _passAPI = configConnection.PasswordAuth;
            _ticket = authenticationTicket;
        }

        /// <summary>
        /// Fetches data asynchronously, then syncs inside a lock; because await is not allowed
        /// inside a lock block, SyncUsers blocks on its HTTP calls with .Result.
        /// </summary>
        protected override async Task<bool> DoExecuteAsync(object[] args = null)
        {
            BiometryData dataCondo = await base.FetchBiometryDataAsync(args);

            lock (lock_user)
            {
                SyncUsers(dataCondo.Users, dataCondo.Vehicles, dataCondo.AccessControls, args);
            }

            return await base.DoExecuteAsync(args);
        }

        private void SyncUsers(List<Module.Common.NorviLio.BiometryDataUser> users, List<BiometryDataVehicle> dalnoVelVehicles, List<BiometryDataUserAccessControl> accessControls, object[] args)
        {
            using HttpClient client = new HttpClient();
            string result = string.Empty;
            HttpResponseMessage response = null;
            client.BaseAddress = new Uri(_serverAPI);
            client.DefaultRequestHeaders.Accept.Clear();

            // Basic credentials come from the base class and are used only for the token request.
            // The bearer token from that request replaces them below.
            string token = Win.Common.Utils.Base64Encode($"{base.AuthorizationUser}:{base.AuthorizationPassword}");
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", token);

            client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");

            var values = new
            {
                grant_type = "password",
                username = _userAPI,
                password = _passAPI
            };

            var json = JsonConvert.SerializeObject(values);

            // Round-tripping the anonymous object through JSON yields a string dictionary with
            // grant_type, username and password, which FormUrlEncodedContent needs as key/value
            // pairs.
            Dictionary<string, string> myvalues = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(json);

            response = client.PostAsync("oauth/token", new FormUrlEncodedContent(myvalues)).Result;

            response.EnsureSuccessStatusCode();

            // A non-success token response throws at EnsureSuccessStatusCode above, so every later
            // call runs only with a valid bearer header.
            Token oauthToken = BiometryUtils.ProcessResponse<Token>(response).Result;

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(oauthToken.token_type, oauthToken.access_token);

            // Access points are refreshed only on a run without arguments; a run with arguments
            // uses whatever access-point ids the users already carry.
            if (args == null || args.Count() == 0)
            {
                // The plugin id bpn_id scopes which extended parameters are read, deleted and
                // posted, so other plugins' entries for the same condominium are not touched.
                var condo = base.ApiBiometryCondo.GetBiometryCondoAsync(Win.Common.WinAppContext.SelectedCondoId, Win.Common.WinAppContext.SelectedPluginCondo).Result;
                string bpn_id = condo.BiometryPluginCondo.BPN_ID;

                response = client.GetAsync("localAcesso").Result;
                // A failed call, or a body that holds no list, throws here, before the stored
                // access points are deleted.
                response.EnsureSuccessStatusCode();
                result = response.Content.ReadAsStringAsync().Result;
                var myLocals = JsonConvert.DeserializeObject<List<Locais>>(result) ?? throw new Exception("O Foracesso não retornou a lista de locais de acesso.");

                ApiBiometryExtendedParam apiParam = new ApiBiometryExtendedParam(Win.Common.WinAppContext.AuthenticationTicket);
                List<ExtendedParamItem> old_locals = apiParam.GetExtendedParams(Win.Common.WinAppContext.SelectedCondoId, bpn_id).Result;

                // All stored access points for this plugin are deleted before the new ones are
                // posted. If the post fails, the condominium is left with none. A failed delete
                // throws and stops the sync before the post; a false result is ignored.
                foreach (var item in old_locals)
                {
                    bool status = apiParam.DeleteExtendedParam(item.BEP_ID).Result;
                }

                // BEP_ID is left empty on each new item; the Foracesso id goes in BEP_VALUE_2 as
                // text, e.g. loca_ID 7 becomes "7".
                List<ExtendedParamItem> newParam = new List<ExtendedParamItem>();

                foreach (var item in myLocals)
                {
                    newParam.Add(new ExtendedParamItem
                    {
                        BEP_ID = string.Empty,
                        CON_ID = Win.Common.WinAppContext.SelectedCondoId,
                        BEP_TYPE = "Locais",
                        BEP_VALUE_1 = item.loca_NOME,
                        BEP_VALUE_2 = item.loca_ID.ToString(),
                        BEP_MULTIPLE_VALUE = "Y",
                        BPN_ID = bpn_id
                    });
                }
                // When the service returns an empty list, nothing is posted, so the condominium
                // ends with no stored access points for this plugin.
                if (newParam?.Count > 0)
                {
                    bool status_new = apiParam.PostExtendedParam(newParam).Result;
                }

            }

            // Each vehicle is appended to the same users list the caller passed in, with the plate
            // as first name and UST_ID "V", so vehicle tags go through the same tag loop as
            // people.
            if (dalnoVelVehicles?.Count > 0) dalnoVelVehicles.ForEach(v => {
                users.Add(new BiometryDataUser
                {
                    USR_BIOIDREF = string.Empty,
                    USR_ID = v.VEH_ID,
                    USR_ACTIVE = v.VEH_ACTIVE,
                    USR_FIRSTNAME = v.VEH_LICENSEPLATE,
                    USR_TAG = v.VEH_TAG,
                    UST_ID = "V"
                });
            });

            // The outer catch rethrows, so an exception outside the per-tag try stops the ForEach
            // and the whole sync; failures inside the per-tag try are only logged.
            users.ForEach(user =>
            {
                try
                {
                    if (!string.IsNullOrEmpty(user.USR_TAG))
                    {
                        // Only BEU_VALUE_2 values that parse as int are kept; for values "3", "x",
                        // "7" the list is [3, 7]. A user whose list ends up empty gets an alert
                        // and none of their tags is sent.
                        List<int> localAcesso = user?.extendedParamUserItems?.Where(e => int.TryParse(e.BEU_VALUE_2, out int _)).Select(e => Convert.ToInt32(e.BEU_VALUE_2)).ToList();

                        if (localAcesso == null || localAcesso.Count == 0)
                            Utils.SaveLog(AuthenticationTicket, Win.Common.WinAppContext.SelectedCondoId, EnumBiometryLog.Alert, $"Não foi informado um Local de Acesso para o usuário {user.FullName}").ConfigureAwait(false);
                        else
                        {
                            DateTime? entryExitDateEndDate = null;

                            // Only access-control rows of this user that have an entry or exit
                            // date count toward the expiry; with none, validade stays null.
                            if (accessControls != null &&
                                accessControls.Count > 0 &&
                                accessControls.Any(a => a.USR_ID == user.USR_ID &&
                                (a.GAC_DATEENTRY.HasValue || a.GAC_DATEEXIT.HasValue)))
                            {
                                var fullAC = accessControls.Where(a =>
                                a.USR_ID == user.USR_ID &&
                                (a.GAC_DATEENTRY.HasValue || a.GAC_DATEEXIT.HasValue)).ToList();

                                // Max over nullable dates ignores nulls and returns null only when
                                // every value is null; the MinValue fallback below lets the two be
                                // compared.
                                DateTime? entry = fullAC.Max(a => a.GAC_DateHourEntry);
                                DateTime? exit = fullAC.Max(a => a.GAC_DateHourExit);

                                if (!entry.HasValue) entry = DateTime.MinValue;
                                if (!exit.HasValue) exit = DateTime.MinValue;

                                // The later of the two wins: with latest entry on day 10 and
                                // latest exit on day 12, the expiry is day 12; with no exit at
                                // all, it is the entry.
                                entryExitDateEndDate = exit.Value > entry.Value ? exit : entry;
                            }

                            // USR_TAG may hold several comma-separated tags; each is checked and
                            // sent on its own, and an error on one does not stop the others.
                            foreach (string rawTag in user.USR_TAG.Split(','))
                            {
                                try
                                {
                                    string tag = Utils.GetOnlyNumbers(rawTag);

                                    // Tags of users that EhVisitante rejects, and tags with
                                    // nothing left after Utils.GetOnlyNumbers, are skipped without
                                    // a log.
                                    if (!string.IsNullOrEmpty(tag) && EhVisitante(user))
                                    {
                                        ConsultaIdentificacao consulta = new ConsultaIdentificacao { identificacao = tag };

                                        json = JsonConvert.SerializeObject(consulta);

                                        response = client.PostAsync("consultaIdentificacao", new StringContent(json, Encoding.UTF8, "application/json")).Result;

                                        //ler Id do cartão e Status.
                                        ConsultaIdentificacaoRetorno data = BiometryUtils.ProcessResponse<ConsultaIdentificacaoRetorno>(response).Result;

                                        // A null result skips the tag silently; nothing is sent to
                                        // "visita" for it.
                                        if (data != null)
                                        {
                                            // "200" and "409" fall through to posting the visit;
                                            // "400" logs an invalid card and skips the tag; any
                                            // other status skips it without a log. Here continue
                                            // moves to the next tag of the foreach, not past the
                                            // switch.
                                            switch (data.status)
                                            {
                                                case "200":
                                                    break;
                                                case "409":
                                                    break;
                                                case "400":
                                                    Utils.SaveLog(AuthenticationTicket, Win.Common.WinAppContext.SelectedCondoId, EnumBiometryLog.Alert, $"Cartão {tag} INVÁLIDO. Não pode ser associado ao usuário {user.FullName}.").ConfigureAwait(false);
                                                    continue;
                                                default:
                                                    continue;
                                            }

                                            // On "409" the card is still posted for this user
                                            // after the alert.
                                            if (data.status == "409")
                                                Utils.SaveLog(AuthenticationTicket, Win.Common.WinAppContext.SelectedCondoId, EnumBiometryLog.Alert, $"Cartão {tag} estava associado a outro usuário.").ConfigureAwait(false);

                                            Visita visita = new Visita
                                            {
                                                hashID = user.CGV_ID ?? user.USR_ID,
                                                identificacao = tag,
                                                nome = user.FullName,
                                                validade = entryExitDateEndDate.HasValue ? entryExitDateEndDate.Value.ToString("yyyy-MM-dd") : null,
                                                localAcesso = localAcesso.ToArray()
                                            };

                                            json = JsonConvert.SerializeObject(visita);

                                            response = client.PostAsync("visita", new StringContent(json, Encoding.UTF8, "application/json")).Result;

                                            // A rejected visit is logged with the response body
                                            // and the loop moves on; no retry is made.
                                            if (!response.IsSuccessStatusCode)
                                            {
                                                var responseBody = response.Content.ReadAsStringAsync().Result;
                                                // The log shows the user's full USR_TAG string, not
                                                // only the tag that failed.
                                                Utils.SaveLog(AuthenticationTicket, Win.Common.WinAppContext.SelectedCondoId, EnumBiometryLog.Error, $"O usuário {user.FullName} [tag {user.USR_TAG}] não foi inserido - Response error: {responseBody}").ConfigureAwait(false);
                                            }
                                            else
                                            {
                                                VisitaRetorno visitaRetorno = BiometryUtils.ProcessResponse<VisitaRetorno>(response).Result;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors here include failed HTTP calls and unreadable
                                    // responses; they are logged per tag, which keeps the loop
                                    // going.
                                    Utils.SaveLog(AuthenticationTicket, Win.Common.WinAppContext.SelectedCondoId, EnumBiometryLog.Error, $"Erro na intregração para o usuário {user.FullName} [tag {user.USR_TAG}] - Erro: {ex.Message}").ConfigureAwait(false);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            });
        }

        /// <summary>
        /// A user is a visitor if the role id is in this fixed set, or the role name contains
        /// "guest", or the user type name contains "Pessoa Autorizada", all case-insensitive. A
        /// null ROL_NAME or UST_NAME, as on vehicles, does not match.
        /// </summary>
        private bool EhVisitante(BiometryDataUser user)
        {
            // The role id set is checked first; only when the id is not in it are the name-based
            // rules tried.
            if (user == null) return false;

            switch (user.ROL_ID)
            {
                case "e33a7895-2513-11e7-a05c-6c0b8496fd45":
                case "e0a9ad56-e0cf-11e7-8b0f-6c0b8496fd45":
                case "eb815857-2513-11e7-a05c-6c0b8496fd45":
                case "c5aaeac7-7495-11e7-a25d-6c0b8496fd45":
                case "f347e0f2-2513-11e7-a05c-6c0b8496fd45":
                case "60497799-7afd-11e8-8edb-986018576d1d":
                case "487cbe56-7afa-11e8-8edb-986018576d1d":
                case "321e5525-c9df-11e9-ac51-bc09f8c2e227":
                case "b9a3a3a4-7afa-11e8-8edb-986018576d1d":
                case "17b4bb3b-bdad-11e7-b2d7-6c0b8496fd45":
                    return true;
            }

            if (user.ROL_NAME?.IndexOf("guest", StringComparison.OrdinalIgnoreCase) > -1 ||
                user.UST_NAME?.IndexOf("Pessoa Autorizada", StringComparison.OrdinalIgnoreCase) > -1) return true;

            return false;
        }
    }

    /// <summary>
    /// Response body of a successful "visita" post, parsed into this shape.
    /// </summary>
    public class VisitaRetorno
    {
        public string codigoUser { get; set; }
        public string cpf { get; set; }
        public string nome { get; set; }
        public string rg { get; set; }
        public string hashID { get; set; }
        public string identificacao { get; set; }
        public string empresa { get; set; }
        public string veicModelo { get; set; }
        public string veicPlaca { get; set; }
        public string foto { get; set; }
        public string status { get; set; }
        public string telefone { get; set; }
        public string cnh { get; set; }
        public string filial { get; set; }
        public string matriculaVisitacao { get; set; }
        public string[] localAcesso { get; set; }
    }

    /// <summary>
    /// Body posted to "visita"; localAcesso carries the numeric access-point ids taken from the
    /// user's extended parameters, and validade is null when no entry or exit date exists.
    /// </summary>
    public class Visita
    {
        public string nome { get; set; }
        public string hashID { get; set; }
        public string identificacao { get; set; }
        public string validade { get; set; }
        public int[] localAcesso { get; set; }
    }
}
