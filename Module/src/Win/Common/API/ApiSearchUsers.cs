/*
 * Lists the users of the condominium fixed in the constructor. WinAppContext drops its cached
 * instance when the selected condominium changes.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Win.Common.API
{
    public class ApiSearchUsers : APIResourceAuth
    {
        public ApiSearchUsers(AuthResultTicket ticket, string conId) : base(ticket)
        {
            BaseURI = $"api/searchusers/{conId}/0/9999/null?%22%22";
        }

        public async Task<List<User>> GetData()
        {
            return await GetAsync<List<User>>().ConfigureAwait(false);
        }
    }
}
