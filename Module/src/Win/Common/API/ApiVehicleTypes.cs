/*
 * Fetches the vehicle type list once per instance and caches it in Items, the same way
 * ApiGuestTypes does.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Module.Common;

namespace Win.Common.API
{
    public class ApiVehicleTypes : APIResourceAuth
    {
        public List<VehicleType> Items { get; private set; }

        public ApiVehicleTypes(AuthResultTicket ticket) : base(ticket)
        {
            BaseURI = "api/getvehicletype?%22%22";
        }

        public async Task<List<VehicleType>> GetData()
        {
            // A null or empty reply leaves the cache unfilled, so later calls repeat the request.
            if (Items != null && Items.Count > 0)
                return Items;

            Items = await GetAsync<List<VehicleType>>().ConfigureAwait(false);
            return Items;
        }
    }
}
