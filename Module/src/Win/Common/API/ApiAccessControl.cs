/*
 * Posts a guest book entry to the insert-or-update endpoint with the caller's ticket.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.Model.AccessControl;

namespace Win.Common.API
{
    public class ApiAccessControl : APIResourceAuth
    {
        public ApiAccessControl(AuthResultTicket ticket) : base(ticket)
        {
            BaseURI = "api/insertorupdateguestbook";
        }

        public async Task PostAccessControl(GuestBookItemClient data)
        {
            // The reply is read as a GuestBookItemClient and then dropped, so the task only
            // signals completion.
            await PostAsync<GuestBookItemClient>(data).ConfigureAwait(false);
        }
    }
}
