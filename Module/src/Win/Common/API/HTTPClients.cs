/*
 * Wraps one HttpClient behind a one-method interface, so API clients send requests without
 * building the client themselves. Headers are fixed at construction: the Accept type and, for a
 * ticket, the user and condominium ids plus an unlimited timeout.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Threading;
using Win.Common;

namespace Win.Common.API
{
    #region HTTP CLIENT WRAPPER INTERFACE

    public interface IHttpClientCustomWrapper : IDisposable
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage requestMessage);
    }
    #endregion

    #region HTTP CLIENT WRAPPER IMPLEMENTATION

    public class StandardHttpClient : IHttpClientCustomWrapper
    {
        private readonly HttpClient client;

        public StandardHttpClient(string mediaType = MediaConentType.Json, AuthResultTicket ticket = null)
        {
            // Each wrapper owns its own HttpClient and releases it in Dispose.
            this.client = new HttpClient();

            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));

            if (ticket != null)
            {
                // With a ticket, requests wait with no time limit. Without one, HttpClient's
                // default timeout applies.
                client.Timeout = Timeout.InfiniteTimeSpan;

                // The user header is left out when the ticket carries no user id.
                if (!string.IsNullOrEmpty(ticket.UserId))
                    client.DefaultRequestHeaders.TryAddWithoutValidation("UsrId", ticket.UserId);

                // The condominium id is read from WinAppContext here. A later change to
                // SelectedCondoId does not reach this client.
                client.DefaultRequestHeaders.TryAddWithoutValidation("conid", WinAppContext.SelectedCondoId);
            }
        }

        public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage requestMessage)
        {
            return await client.SendAsync(requestMessage).ConfigureAwait(false);
        }

        public void Dispose()
        {
            client.Dispose();
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
