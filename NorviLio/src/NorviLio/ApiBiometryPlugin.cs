/*
 * Fetches the list of biometry plugins from api/biometryplugin. The request takes no arguments
 * beyond the ticket given at construction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;

namespace NorviLio
{
    public class ApiBiometryPlugin : APIResourceAuth
    {
        public ApiBiometryPlugin(AuthResultTicket ticket) : base(ticket)
        {
            this.BaseURI = "api/biometryplugin";
        }

        /// <summary>
        /// Obtém os plugins de biometria
        /// </summary>
        /// <returns></returns>
        public async Task<List<Module.Common.NorviLio.BiometryPlugin>> GetBiometryPluginAsync()
        {
            return await this.GetAsync<List<Module.Common.NorviLio.BiometryPlugin>>();
        }
    }
}
