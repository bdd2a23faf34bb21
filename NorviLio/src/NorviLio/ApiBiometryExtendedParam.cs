using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;

namespace NorviLio
{
    /// <summary>
    /// Client for extended parameters, read per complex and per parameter group and deleted by
    /// their own id.
    /// </summary>
    public class ApiBiometryExtendedParam : APIResourceAuth
    {
        public ApiBiometryExtendedParam(AuthResultTicket ticket) : base(ticket)
        {
            this.BaseURI = "api/biometryextendedparam";
        }

        /// <summary>
        /// Obtém os parâmetros estendidos da biometria
        /// </summary>
        /// <returns></returns>
        public async Task<List<Module.Common.ExtendedParamItem>> GetExtendedParams(string conId, string bnpId)
        {
            // Both ids are passed in this order and the result is always a list, even for a single
            // parameter.
            return await this.GetAsync<List<Module.Common.ExtendedParamItem>>(conId, bnpId);
        }

        /// <summary>
        /// Inserir objeto
        /// </summary>
        /// <param name="data">Dados {ExtendedParamItem}</param>
        /// <returns></returns>
        public async Task<bool> PostExtendedParam(List<Module.Common.ExtendedParamItem> data)
        {
            // The whole list is sent in one request and the result is a single success flag.
            return await this.PostAsync<bool>(data);
        }
        /// <summary>
        /// Excluir paramentro extendido da biometria
        /// </summary>
        /// <param name="bepId"></param>
        /// <returns></returns>
        public async Task<bool> DeleteExtendedParam(string bepId)
        {
            // Only the parameter id is passed; no complex id scopes the delete.
            return await this.DeleteAsync<bool>(bepId);
        }
    }
}
