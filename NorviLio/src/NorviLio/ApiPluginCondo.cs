/*
 * Lists, finds, saves and removes plugin-condo records at api/plugincondo. The lookup by id has no
 * request of its own: it fetches the whole list for conId and filters it in memory, so its cost
 * grows with the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;

namespace NorviLio
{
    public class ApiPluginCondo : APIResourceAuth
    {
        public ApiPluginCondo(AuthResultTicket ticket) : base(ticket)
        {
            this.BaseURI = "api/plugincondo";
        }

        /// <summary>
        /// Obtém os plugins do condomínio
        /// </summary>
        /// <returns></returns>
        public async Task<List<Module.Common.NorviLio.BiometryPluginCondo>> GetPluginCondoAsync(string conId)
        {
            return await this.GetAsync<List<Module.Common.NorviLio.BiometryPluginCondo>>(conId);
        }


        /// <summary>
        /// Obtém um plugin do condomínio pelo id
        /// </summary>
        /// <returns></returns>
        public async Task<Module.Common.NorviLio.BiometryPluginCondo> GetPluginCondoAsync(string conId, string bpcId)
        {
            // Reuses the list request, so the BPC_ID filter is applied locally and not by the
            // server.
            var dados = await this.GetAsync<List<Module.Common.NorviLio.BiometryPluginCondo>>(conId);
            // Returns null when no item has that BPC_ID. If several items match, the first in list
            // order wins.
            return (from d in dados
                    where d.BPC_ID == bpcId
                    select d).FirstOrDefault();
        }

        public async Task<Module.Common.NorviLio.BiometryPluginCondo> PostPluginCondoAsync(Module.Common.NorviLio.BiometryPluginCondo data)
        {
            return await this.PostAsync<Module.Common.NorviLio.BiometryPluginCondo>(data);
        }

        public async Task<bool> DeletePluginCondoAsync(string conId, string id)
        {
            return await this.DeleteAsync<bool>(conId, id);
        }
    }
}
