/*
 * Posts a list of vehicles for one condominium and reads back license plate items, the same item
 * type ApiLicensePlate uses.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Module.Common;
using Module.Common.LicensePlate;

namespace Win.Common.API
{
    public class ApiStatusLicensePlate : APIResourceAuth
    {
        public ApiStatusLicensePlate(AuthResultTicket ticket, string conId) : base(ticket)
        {
            BaseURI = $"api/StatusLicensePlate/{conId}";
        }

        public async Task<List<LicensePlateItem>> PostStatusLicensePlate(List<VehicleItem> data)
        {
            // The whole list goes in one request body.
            return await PostAsync<List<LicensePlateItem>>(data).ConfigureAwait(false);
        }
    }
}
