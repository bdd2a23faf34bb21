using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.Model.AccessControl;
using Win.Common.XAF;

namespace NorviLio
{
    /// <summary>
    /// Client that updates visitor exit dates in the guest book, built on the authenticated base.
    /// </summary>
    public class ApiCondoGuestBook : APIResourceAuth
    {
        public ApiCondoGuestBook (AuthResultTicket ticket) : base(ticket)
        {
            this.BaseURI = "api/dateoutguestbook";
        }

        /// <summary>
        /// Atualiza a data de saida do visitante
        /// </summary>
        /// <returns>Retorna true em caso de sucesso</returns>
        public async Task<bool> PutDateOutGuestbook(List<GuestbookItemUpdatableDateOutClient> data)
        {
            // Sends the whole batch in one PUT request, so one call covers many visitors.
            return await this.PutAsync<bool>(data);
        }
    }
}
