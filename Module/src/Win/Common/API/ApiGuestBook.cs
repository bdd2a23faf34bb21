/*
 * Client for one guest book entry, built in one of two modes. With condominium and entry ids, it
 * targets the printer info path for GetGuestBookAsync. With an endpoint, it targets the check-in
 * path on that address for CheckInAsync. Each method works only with the path its constructor
 * chose.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Win.Common.Model.AccessControl;
using Win.Common.Model.AccessControl.DTO;

namespace Win.Common.API
{
    public class ApiGuestBook : APIResourceAuth
    {
        public ApiGuestBook(AuthResultTicket ticket, string conId, string cgbId) : base(ticket)
        {
            BaseURI = $"api/getguestbookinfoprinter/{conId}/{cgbId}";
        }

        /// <summary>
        /// Only this constructor replaces BaseAddress; the other keeps the base class value.
        /// </summary>
        public ApiGuestBook(string endpoint, AuthResultTicket ticket) : base(ticket)
        {
            BaseAddress = endpoint;
            BaseURI = "api/checkinguestbook";
        }

        public async Task<GuestBookItemClient> GetGuestBookAsync()
        {
            return await GetAsync<GuestBookItemClient>().ConfigureAwait(false);
        }

        /// <summary>
        /// Registers the visitor's entry through the device; the answer's Data is the new guest book entry.
        /// </summary>
        public async Task<CheckInResultDTO> CheckInAsync(int personId, int deviceId, string controlledId)
        {
            // The body is an anonymous object, so its property names become the posted field
            // names.
            return await PostAsync<CheckInResultDTO>(new { PersonId = personId, DeviceId = deviceId, ControlledId = controlledId }).ConfigureAwait(false);
        }
    }
}
