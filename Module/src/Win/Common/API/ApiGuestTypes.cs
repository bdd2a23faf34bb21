/*
 * Fetches the guest type list and keeps it in Items, so later calls on the same instance skip the
 * request.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Win.Common.Model.AccessControl;

namespace Win.Common.API
{
    public class ApiGuestTypes : APIResourceAuth
    {
        /// <summary>
        /// Null until GetData first stores a result.
        /// </summary>
        public List<GuestbookTypeItemClient> Items { get; private set; }

        public ApiGuestTypes(AuthResultTicket ticket) : base(ticket)
        {
            BaseURI = "api/getguesttypes?%22%22";
        }

        public async Task<List<GuestbookTypeItemClient>> GetData()
        {
            // A null or empty list is not treated as cached, so the next call asks the server
            // again.
            if (Items != null && Items.Count > 0)
                return Items;

            Items = await GetAsync<List<GuestbookTypeItemClient>>().ConfigureAwait(false);
            return Items;
        }
    }
}
