/*
 * Reads and saves BiometryCondo records at api/biometrycondo. A read passes two ids. A save sends
 * the object and returns the one that the call hands back.
 */
using Module.Common.NorviLio;
using System;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;

namespace NorviLio
{
    public class ApiBiometryCondo : APIResourceAuth
    {
        public ApiBiometryCondo(AuthResultTicket ticket) : base(ticket)
        {
            this.BaseURI = "api/biometrycondo";
        }

        public async Task<BiometryCondo> GetBiometryCondoAsync(string conId, string plugincondoId)
        {
            return await this.GetAsync<BiometryCondo>(conId, plugincondoId).ConfigureAwait(false);
        }

        public async Task<BiometryCondo> PostBiometryCondoAsync(BiometryCondo data)
        {
            // Both calls use ConfigureAwait(false), so their continuations do not resume on the
            // caller's context.
            return await this.PostAsync<BiometryCondo>(data).ConfigureAwait(false);
        }
    }
}
