/*
 * Disposable abstraction that sends one HTTP request and awaits its response.
 */
namespace Win.Common.API
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;

    public interface IHttpClientCustomWrapper : IDisposable
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
    }
}
