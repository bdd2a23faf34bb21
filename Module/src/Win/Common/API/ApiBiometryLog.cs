/*
 * Reads and writes biometry log entries on one endpoint: a GET that passes a condominium id, and a
 * POST of a single entry.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Module.Common.NorviLio;

namespace Win.Common.API
{
    public class ApiBiometryLog : APIResourceAuth
    {
        public ApiBiometryLog(AuthResultTicket ticket) : base(ticket)
        {
            BaseURI = "api/biometrylog";
        }

        public async Task<List<BiometryLog>> GetBiometryLogAsync(string conId)
        {
            // Unlike the other calls here, this await resumes on the caller's synchronization
            // context.
            return await GetAsync<List<BiometryLog>>(conId);
        }

        public async Task<bool> PostBiometryLogAsync(BiometryLog data)
        {
            // The server's reply is read as a bool.
            return await PostAsync<bool>(data).ConfigureAwait(false);
        }
    }
}
