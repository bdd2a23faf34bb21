/*
 * Requests an authentication ticket by posting a password grant, built from the caller's user and
 * password, to the token resource as a form-encoded body. A blocking wrapper waits on the
 * awaitable version.
 */
using System;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Newtonsoft.Json;

namespace Win.Client
{
    public class TokenProxy : APIResource
    {        
        public TokenProxy() : base(new StandardHttpClient("application/x-www-form-urlencoded", null), new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore })
        {
            BaseURI = "token";
            MediaType = "application/x-www-form-urlencoded";
        }

       
        public AuthResultTicket RequestToken(AuthRequest req)
        {
            return this.RequestTokenAsync(req).Result;
        }

        public async Task<AuthResultTicket> RequestTokenAsync(AuthRequest req)
        {
            // The property names of this anonymous object become the posted field names, so their
            // spelling and casing must be kept as they are.
            var data = new { grant_type = "password", userType = "onpremise", client_id = "secret", UserName = req.User, Password = req.Password, };

            return await base.PostAsync<AuthResultTicket>(data).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
