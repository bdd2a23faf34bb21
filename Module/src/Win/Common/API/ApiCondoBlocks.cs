/*
 * Two clients: one lists a condominium's blocks, the other lists the units of one block. Each
 * builds its full path, ids included, in the constructor, so an instance serves only the ids it
 * was built with.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Module.Common;
using Win.Common.Model.AccessControl;
using System;

namespace Win.Common.API
{
    public class ApiCondoBlocks : APIResourceAuth
    {
        public ApiCondoBlocks(AuthResultTicket ticket, string conId) : base(ticket)
        {
            BaseURI = $"api/getcondoblocks/{conId}?%22%22";
        }

        public async Task<List<CondoBlockItem>> GetData()
        {
            return await GetAsync<List<CondoBlockItem>>().ConfigureAwait(false);
        }
    }

    public class ApiCondoUnits : APIResourceAuth
    {
        public ApiCondoUnits(AuthResultTicket ticket, string conId, string blockId) : base(ticket)
        {
            // The 0/9999 segments and the literal null are fixed in the path. The caller supplies
            // only the condominium and block ids.
            BaseURI = $"api/getcondounits/{conId}/{blockId}/0/9999/null?%22%22";
        }

        public async Task<List<CondoUnitItem>> GetData()
        {
            return await GetAsync<List<CondoUnitItem>>().ConfigureAwait(false);
        }
    }
}
