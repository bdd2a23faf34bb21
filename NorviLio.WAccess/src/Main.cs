/*
 * Synchronizes the condominium's people and vehicles into a W-Access server through its REST API,
 * then hands control back to the base process. DoExecuteAsync fetches the biometry data and, under
 * a static lock shared by all instances, runs SyncUsers. SyncUsers reads every W-Access cardholder
 * and card, sorts each local record into insert, update or remove lists keyed by a hash of its
 * ids, and then sends those changes. After each insert or update, UpdateCards makes the
 * cardholder's assigned cards match the comma-separated tag numbers of the local record. A failure
 * while sending one change is logged and the remaining changes still run.
 */
using Module.Common.NorviLio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using WAccessAPI.Models;

namespace NorviLio.W_Access
{
    public class Main : ProcessData
    {
        /// <summary>
        /// Key size passed to BiometryUtils.GetHashCodeUser; the resulting hash is stored as the
        /// cardholder's IdNumber and is the only link between a local record and its W-Access
        /// cardholder.
        /// </summary>
        private int _sizeKey = 20;
        private string _serverAPI = string.Empty;
        private string _userAPI = string.Empty;
        private string _passAPI = string.Empty;
        private Win.Common.AuthResultTicket _ticket = null;

        public Main(string endpointUrl, string conId, string pluginCondoId, string hubUrl, Win.Common.AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection, bool forceSync = false)
            : base(endpointUrl, conId, pluginCondoId, hubUrl, authenticationTicket, configConnection, forceSync)
        {
            _serverAPI = configConnection.Server; 
            // The trailing slash makes relative paths such as "v1/cards" resolve under the server
            // path; without it, a base ending in "/api" would have its last segment replaced.
            if (!string.IsNullOrEmpty(_serverAPI) && !_serverAPI.EndsWith("/"))
                _serverAPI += "/";
            _userAPI = configConnection.UserAuth;
            _passAPI = configConnection.PasswordAuth;
            _ticket = authenticationTicket;
        }

        protected async override Task<bool> DoExecuteAsync(object[] args = null)
        {
            var dataCondo = await FetchBiometryDataAsync(args);
            // The static lock keeps instances from syncing at once; the W-Access work is waited
            // for inside it, so the finish is posted only when that work has ended.
            lock (lock_user)
            {
                SyncUsers(dataCondo.Users, dataCondo.Vehicles, dataCondo.AccessControls, args).GetAwaiter().GetResult();
            }

            return await base.DoExecuteAsync(args);
        }

        /// <summary>
        /// Matching is done entirely in memory against lists fetched once at the start, so the
        /// sending loops below act on that snapshot, not on changes made since.
        /// </summary>
        private async Task SyncUsers(List<BiometryDataUser> users, List<BiometryDataVehicle> dalnoVelVehicles, List<BiometryDataUserAccessControl> accessControls, object[] args)
        {
            using HttpClient client = new HttpClient();
            string strData = string.Empty;
            List<Cardholder> usersWAccess = new List<Cardholder>();
            client.BaseAddress = new Uri(_serverAPI);
            client.DefaultRequestHeaders.Accept.Clear();
            // Credentials go in a custom header as "user:pass" on every request this client makes,
            // not in a standard Authorization header.
            client.DefaultRequestHeaders.Add("WAccessAuthentication", $"{_userAPI}:{_passAPI}");
            // Local offset in minutes at the current instant, so a zone three hours behind UTC
            // sends "-180".
            client.DefaultRequestHeaders.Add("WAccessUtcOffset", $"{TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes}");
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // A single page with a very large limit is used to get all cardholders in one request.
            HttpResponseMessage response = await client.GetAsync("v1/cardholders?offset=0&limit=999999");
            strData = await response.Content.ReadAsStringAsync();
            usersWAccess = JsonConvert.DeserializeObject<List<Cardholder>>(strData);

            List<Cardholder> wAccessUsersINSERT = new List<Cardholder>();
            List<Cardholder> wAccessUsersUPDATE = new List<Cardholder>();
            List<string> wAccessUsersREMOVE = new List<string>();

            // All cards known to W-Access with their current holder in CHID; UpdateCards looks
            // tags up here and writes reassignments back into these same objects.
            response = await client.GetAsync("v1/cards");
            strData = await response.Content.ReadAsStringAsync();
            List<Card> cards = JsonConvert.DeserializeObject<List<Card>>(strData);

            // Vehicles are appended to the caller's users list as pseudo-users: the plate becomes
            // the first name, the tag list is kept, and UST_ID "V" later selects cardholder type
            // 4.
            if (dalnoVelVehicles?.Count > 0)
                dalnoVelVehicles.ForEach(v => users.Add(new BiometryDataUser { USR_BIOIDREF = string.Empty, USR_ID = v.VEH_ID, USR_ACTIVE = v.VEH_ACTIVE, USR_FIRSTNAME = v.VEH_LICENSEPLATE, USR_TAG = v.VEH_TAG, UST_ID = "V" }));

            users.ForEach(user =>
            {
                try
                {
                    user.HashCodeUser = BiometryUtils.GetHashCodeUser(user.USR_BIOIDREF, user.USR_ID, _sizeKey);
                    // A record is removed only when no active record shares its USR_ID; for two
                    // entries with USR_ID 7, one inactive and one active, the inactive one falls
                    // to the else branch instead.
                    if (!user.IsActive && !users.Any(f => f.IsActive && f.USR_ID == user.USR_ID))
                    {
                        wAccessUsersREMOVE.Add(user.HashCodeUser);
                        return;
                    }
                    else
                    {
                        Cardholder u = usersWAccess.FirstOrDefault(f => f.IdNumber == user.HashCodeUser);
                        if (u == null)
                        {
                            // Records sharing a hash are inserted once; the first one seen
                            // supplies the cardholder's fields.
                            if (!wAccessUsersINSERT.Any(F => F.IdNumber == user.HashCodeUser))
                                wAccessUsersINSERT.Add(new Cardholder
                                {
                                    CHID = 0,
                                    IdNumber = user.HashCodeUser,
                                    AuxText10 = user.USR_ID,
                                    CHType = Convert.ToInt16(user.UST_ID == "V" ? 4 : 1),
                                    PartitionID = 1,
                                    FirstName = user.USR_FIRSTNAME,
                                    LastName = user.USR_LASTNAME,
                                    EMail = user.USR_MAIL,
                                });
                        }
                        else
                        {
                            // The fetched cardholder is edited in place, so every field not set
                            // here is sent back exactly as W-Access returned it.
                            u.FirstName = user.USR_FIRSTNAME;
                            u.LastName = user.USR_LASTNAME;
                            u.EMail = user.USR_MAIL;
                            u.AuxText10 = user.USR_ID;
                            u.LastModifDateTime = DateTime.Now;
                            u.LastModifBy = "Integração DalnoVel Zenravel";
                            wAccessUsersUPDATE.Add(u);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception here ends the ForEach and SyncUsers before any insert, update
                    // or delete is sent.
                    throw ex;
                }
            });

            foreach(Cardholder item in wAccessUsersINSERT)
            {
                try
                {
                    var jsonObject = JsonConvert.SerializeObject(item);
                    response = await client.PostAsync("v1/cardholders", new StringContent(jsonObject, System.Text.Encoding.UTF8, "application/json"));
                    response.EnsureSuccessStatusCode();
                    Cardholder resultItem = await BiometryUtils.ProcessResponse<Cardholder>(response);
                    // The server-assigned id is copied onto the item because UpdateCards builds
                    // its card URLs from CHID; it stays 0 until now.
                    item.CHID = resultItem.CHID;

                    // The local record is found by USR_ID or by hash so vehicles, which were
                    // appended to users, get their tags applied too.
                    await UpdateCards(client, cards, item, users.FirstOrDefault(u => u.USR_ID == item.AuxText10 || u.HashCodeUser == item.IdNumber));
                }
                catch (Exception ex) { await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex); }
            }

            foreach (Cardholder item in wAccessUsersUPDATE)
            {
                try
                {
                    var jsonObject = JsonConvert.SerializeObject(item);
                    // The PUT goes to the collection path, so the CHID carried in the body from
                    // the fetched record is what identifies the cardholder.
                    response = await client.PutAsync("v1/cardholders", new StringContent(jsonObject, System.Text.Encoding.UTF8, "application/json"));
                    response.EnsureSuccessStatusCode();

                    await UpdateCards(client, cards, item, users.FirstOrDefault(u => u.USR_ID == item.AuxText10 || u.HashCodeUser == item.IdNumber));
                }
                catch (Exception ex) { await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex); }
            }

            foreach (string hashCodeUser in wAccessUsersREMOVE)
            {
                try
                {
                    // Hashes with no fetched cardholder are skipped, so removing someone never
                    // created in W-Access sends nothing.
                    Cardholder wAccessUser = usersWAccess.FirstOrDefault(F => F.IdNumber == hashCodeUser);
                    if (wAccessUser != null)
                    {
                        response = await client.DeleteAsync($"v1/cardholders/{wAccessUser.CHID}");
                    }
                }
                catch(Exception ex) { await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex); }
            }
        }

        private async Task UpdateCards(HttpClient client, List<Card> cards, Cardholder cardHolder, BiometryDataUser user)
        {
            // Records with a blank or missing tag leave the cardholder's cards untouched,
            // including any assigned earlier.
            if (user != null && !String.IsNullOrEmpty(user.USR_TAG) && !string.IsNullOrWhiteSpace(user.USR_TAG))
            {
                try
                {
                    // Snapshot of the holder's cards taken before any reassignment; the removal
                    // loop below works only on this list.
                    HttpResponseMessage response = await client.GetAsync($"v1/cardholders/{cardHolder.CHID}/cards");
                    string strData = await response.Content.ReadAsStringAsync();
                    List<Card> cardsUser = JsonConvert.DeserializeObject<List<Card>>(strData);
                    // Tags are comma-separated card numbers, e.g. "101,202"; a part that does not
                    // parse as an int is ignored.
                    string[] tags = user.USR_TAG.Split(',');
                    foreach (string tag in tags)
                    {
                        try
                        {
                            int cardNumber = 0;
                            if (int.TryParse(tag, out cardNumber))
                            {
                                Card cardExist = cards.FirstOrDefault(ce => ce.CardNumber == cardNumber);
                                // Tags with no existing W-Access card are skipped; cards are only
                                // reassigned, never created.
                                if (cardExist == null)
                                    continue;
                                if (cardExist.CHID.HasValue)
                                {
                                    // A card with a holder is first detached from it, even when
                                    // that holder is this cardholder, before being posted again
                                    // below.
                                    response = await client.DeleteAsync($"v1/cardholders/{cardExist.CHID}/cards/{cardExist.CardID}");
                                }

                                // Setting CHID on the shared cards object means a later record
                                // with the same tag will detach it from this cardholder first.
                                cardExist.CHID = cardHolder.CHID;
                                var jsonObject = JsonConvert.SerializeObject(cardExist);
                                response = await client.PostAsync($"v1/cardholders/{cardHolder.CHID}/cards", new StringContent(jsonObject, System.Text.Encoding.UTF8, "application/json"));
                                // The server's error message becomes the exception text, which the
                                // catch below logs for this tag alone.
                                if(!response.IsSuccessStatusCode) throw new Exception((await BiometryUtils.GetResponseError<ResponseError>(response))?.Message);
                                await BiometryUtils.ProcessResponse<Card>(response);
                            }
                        }
                        catch(Exception extag) { await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, extag); }
                    }

                    foreach (Card card in cardsUser)
                    {
                        try
                        {
                            // Compared as numbers, as the tags were parsed above, so a tag with
                            // spaces or leading zeros, such as " 0123", keeps card 123.
                            string exist = tags.FirstOrDefault(t => int.TryParse(t, out int number) && number == card.CardNumber);
                            // For example, with tags "101,202" and prior cards 101 and 303, only
                            // card 303 is detached.
                            if (exist == null)
                            {
                                response = await client.DeleteAsync($"v1/cardholders/{card.CHID}/cards/{card.CardID}");
                            }
                        }
                        catch(Exception excard) { await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, excard); }
                    }
                }
                catch (Exception ex) { await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex); }
            }
        }

        /// <summary>
        /// Static, so one lock serializes SyncUsers across every Main instance in the process.
        /// </summary>
        public static object lock_user = new object();
    }
}
