using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;

namespace NorviLio
{
    /// <summary>
    /// Client for the per-complex database settings resource; every call goes through the
    /// authenticated base using the ticket it was built with.
    /// </summary>
    public class ApiDBConfgClient : APIResourceAuth
    {
        public ApiDBConfgClient(AuthResultTicket ticket) : base(ticket)
        {
            // Relative path; the base class combines it with its own host and appends any ids
            // passed to each call.
            this.BaseURI = "api/dbconficlient";
        }

        /// <summary>
        /// Obtém as configurações do cliente
        /// </summary>
        /// <returns></returns>
        public async Task<List<Module.Common.NorviLio.BiometryDBConfgClient>> GetDBConfiClientAsync(string conId)
        {
            // The id is passed as the only extra argument, so the list is scoped to one complex.
            return await this.GetAsync<List<Module.Common.NorviLio.BiometryDBConfgClient>>(conId);
        }

        /// <summary>
        /// Salva a configuração do client
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<Module.Common.NorviLio.BiometryDBConfgClient> PostDBConfiClientAsync(Module.Common.NorviLio.BiometryDBConfgClient data)
        {
            return await this.PostAsync<Module.Common.NorviLio.BiometryDBConfgClient>(data);
        }

        /// <summary>
        /// Excluir uma configuração do cliente
        /// </summary>
        /// <para/>
        ///       <param name = "conId" > id da configuração </param>
        ///       <param name = "id" > id do registro de status da configuração </param>
        ///       <returns> retorna verdadeiro </returns>
        ///       <exception cref = "Exception" > Lança exceção</exception>
        public async Task<bool> DeleteDBConfiClientAsync(string conId, string id)
        {
            // Both ids are passed in this order, complex first and record second.
            return await this.DeleteAsync<bool>(conId, id);
        }
    }
}
