/*
 * Lists license plates for a condominium and posts a single plate on the same endpoint. The post's
 * reply is read as a bool.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Module.Common.LicensePlate;

namespace Win.Common.API
{
    public class ApiLicensePlate : APIResourceAuth
    {
        public ApiLicensePlate(AuthResultTicket ticket) : base(ticket)
        {
            BaseURI = "api/LicensePlate";
        }

        public async Task<List<LicensePlateItem>> GetLicensePlate(string conId)
        {
            // conId goes to the inherited GetAsync rather than into BaseURI, so one instance can
            // query any condominium.
            return await GetAsync<List<LicensePlateItem>>(conId).ConfigureAwait(false);
        }

        public async Task<bool> PostLicensePlate(LicensePlateItem data)
        {
            return await PostAsync<bool>(data).ConfigureAwait(false);
        }
    }
}
