/*
 * Posts biometry filter items to a path that embeds both ids. Each instance targets one id pair,
 * so another pair needs a new instance.
 */
using Module.Common.NorviLio;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.XAF;
using Win.Common.Model.AccessControl;

namespace NorviLio
{
    public class ApiBiometryData : APIResourceAuth
    {
        public ApiBiometryData(AuthResultTicket ticket, string conId, string plugincondoId) : base(ticket)
        {
            this.BaseURI = String.Format("api/biometrydataitems/{0}/{1}", conId, plugincondoId);
        }

        public async Task<BiometryData> PostBiometryDataAsync(List<BiometryFilterItems> items = null)
        {
            // A null items list, which is the default, is passed on unchanged as the post body.
            return await this.PostAsync<BiometryData>(items);
        }
    }
}
