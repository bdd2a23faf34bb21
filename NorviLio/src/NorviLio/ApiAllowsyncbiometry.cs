/*
 * Asks the remote API whether biometry sync is allowed for a pair of ids and returns the bool
 * produced by the inherited GetAsync.
 */
using System;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;

namespace NorviLio
{
    public class ApiAllowsyncbiometry : APIResourceAuth
    {
        public ApiAllowsyncbiometry(AuthResultTicket ticket) : base(ticket)
        {
            this.BaseURI = "api/allowsyncbiometry";
        }

        /// <summary>
        /// Verifica se a sincronização da biometria é permitida
        /// </summary>
        /// <returns></returns>
        public async Task<bool> Allowsyncbiometry(string conId, string plugincondoId)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            return await this.GetAsync<bool>(conId, plugincondoId).ConfigureAwait(false);
        }
    }
}
