/*
 * Fetches two key strings with a token. Each has a sync wrapper that blocks on its async version.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.Model.AccessControl;

namespace Win.Common.API
{
    /// <summary>
    /// Derives from APIResource directly, so none of APIResourceAuth's headers or serializer
    /// settings apply.
    /// </summary>
    public class ApiALPRKey : APIResource
    {
        public ApiALPRKey(string token)
        {
            Token = token;
        }

        public string GetALPRKey()
        {
            // Blocks the calling thread until the request ends. Failures arrive wrapped in an
            // AggregateException.
            return GetALPRKeyAsync().Result;
        }

        public async Task<string> GetALPRKeyAsync()
        {
            // Each async call sets BaseURI before its GET, so BaseURI keeps the last endpoint
            // used.
            BaseURI = $"api/getalprkey";
            return await GetAsync<string>().ConfigureAwait(false);
        }

        public string GetALPRServerKey()
        {
            return GetALPRServerKeyAsync().Result;
        }

        public async Task<string> GetALPRServerKeyAsync()
        {
            BaseURI = $"api/getalprserverkey";
            return await GetAsync<string>().ConfigureAwait(false);
        }
    }
}
