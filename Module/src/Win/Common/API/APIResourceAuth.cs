/*
 * Base for the authenticated API clients. It builds a StandardHttpClient with a form-urlencoded
 * Accept header and, when a ticket is given, the ticket's headers. It passes serializer settings
 * that skip null values and sets MediaType to JSON. Subclasses set BaseURI and call the inherited
 * GetAsync and PostAsync.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Win.Common.API
{
    public class APIResourceAuth : APIResource
    {
        /// <summary>
        /// Without a ticket, no Token is set, and the HTTP client adds no user or condominium
        /// header and no timeout change.
        /// </summary>
        public APIResourceAuth() : base(new StandardHttpClient(MediaConentType.FormUrlEncoded, null), new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        })
        {
            MediaType = MediaConentType.Json;
        }

        public APIResourceAuth(AuthResultTicket ticket) : base(new StandardHttpClient(MediaConentType.FormUrlEncoded, ticket), new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        })
        {
            // A null ticket leaves Token null instead of throwing.
            Token = ticket?.AccessToken;
            MediaType = MediaConentType.Json;
        }

        /// <summary>
        /// Posts data to whatever BaseURI the caller has set, because this class sets none.
        /// </summary>
        public async Task<T> RequestTokenAsync<T>(object data)
        {
            return await base.PostAsync<T>(data).ConfigureAwait(false);
        }
    }
}
