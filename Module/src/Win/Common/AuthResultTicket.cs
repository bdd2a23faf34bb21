/*
 * Holds an authentication response read with Json.NET: user identity, tokens and ticket times
 * mapped from snake_case and dot-prefixed JSON names. UserAuthenticated derives the login state
 * from the token and the expiry time. The condo list arrives as a JSON string in a private
 * property. It is parsed into CondoItem objects only on the first read of CondoList, then cached.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Win.Common
{
    [Serializable]
    public class AuthResultTicket
    {
        private List<CondoItem> _condoList = null;

        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("user_id")]
        public string UserId { get; set; }
        [JsonProperty("full_name")]
        public string UserName { get; set; }

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
        [JsonProperty(".expires")]
        public DateTime TicketExpires { get; set; }
        [JsonProperty(".issued")]
        public DateTime TicketRequested { get; set; }

        public bool UserAuthenticated
        {
            get
            {
                // True only when a token exists and the expiry is later than local now; an unset
                // TicketExpires (DateTime.MinValue) makes it false.
                return (!string.IsNullOrEmpty(this.AccessToken) && this.TicketExpires > System.DateTime.Now);
            }
        }

        #region Ignore
        [JsonProperty("condo_list")]
        private string _stCondoList { get; set; }
        public List<CondoItem> CondoList
        {
            get
            {
                if (this._condoList == null)
                {
                    // Parsing happens once: an absent or empty condo_list caches an empty list,
                    // and later changes to _stCondoList are not seen.
                    if (!string.IsNullOrEmpty(_stCondoList))
                        this._condoList = JsonConvert.DeserializeObject<List<CondoItem>>(this._stCondoList);
                    else
                        this._condoList = new List<CondoItem>();
                }

                return this._condoList;
            }
        }
        #endregion
    }
}
