/*
 * Searches one condominium's guest book by name. The constructor builds the whole path from the
 * search text and the condominium id, and GetData fetches the matching entries.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Win.Common.Model.AccessControl;

namespace Win.Common.API
{
    public class ApiFindGuestByName : APIResourceAuth
    {
        /// <summary>
        /// A null search becomes an empty segment, giving a path like
        /// api/findguestbyname//{conId}/0/999.
        /// </summary>
        public ApiFindGuestByName(AuthResultTicket ticket, string conId, string search) : base(ticket)
        {
            // search is escaped, so spaces, '/', '?' or '#' stay inside its path segment.
            BaseURI = $"api/findguestbyname/{System.Uri.EscapeDataString(search ?? string.Empty)}/{conId}/0/999?%22%22";
        }

        public async Task<List<GuestBookItemClient>> GetData()
        {
            return await GetAsync<List<GuestBookItemClient>>().ConfigureAwait(false);
        }
    }
}
