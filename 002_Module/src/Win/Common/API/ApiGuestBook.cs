using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Win.Common.Model.AccessControl;

namespace Win.Common.API
{
    /// <summary>
    /// Fetches one guest book entry, addressed by condominium and entry id in the path.
    /// </summary>
    public class ApiGuestBook : APIResourceAuth
    {
        public ApiGuestBook(AuthResultTicket ticket, string conId, string cgbId) : base(ticket)
        {
            // Ids go into the path unescaped, so they must not contain '/' or '?'.
            BaseURI = $"api/getguestbookinfoprinter/{conId}/{cgbId}";
        }

        public async Task<GuestBookItemClient> GetGuestBookAsync()
        {
            GuestBookItemClient retorno = await GetAsync<GuestBookItemClient>().ConfigureAwait(false);
            return retorno;
        }
    }
}
