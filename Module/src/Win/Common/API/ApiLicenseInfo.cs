/*
 * Reads one condominium's license info with the ticket's credentials. Get blocks the caller until
 * the response arrives and has no async form.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Module.Common;
using Win.Common;
using Win.Common.Model.AccessControl;

namespace Win.Common.API
{
    public class ApiLicenseInfo : APIResourceAuth
    {
        public ApiLicenseInfo(AuthResultTicket ticket, string conId) : base(ticket)
        {
            BaseURI = $"api/getlicenseinfo/{conId}";
        }

        public CondoLicenseInfo Get()
        {
            return GetAsync<CondoLicenseInfo>().Result;
        }
    }
}
