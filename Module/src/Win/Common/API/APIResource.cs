using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Win.Common.API
{
    /// <summary>
    /// Base of every REST client: builds the address from EndpointUrl, BaseURI and the path values,
    /// sends the body as JSON or as form fields (MediaType) and reads the answer as JSON.
    /// </summary>
    public class APIResource : IApiResources
    {
        /// <summary>
        /// Base address of the central server; the service host sets it from its parameter.
        /// </summary>
        public static string EndpointUrl { get; set; } = ConfigurationManager.AppSettings["endpointUrl"];

        private readonly IHttpClientCustomWrapper _client;
        private readonly JsonSerializerSettings _settings;

        /// <summary>
        /// Base address of this client when it differs from EndpointUrl.
        /// </summary>
        protected string BaseAddress { get; set; }

        public string BaseURI { get; set; }
        public string Token { get; set; }
        public string MediaType { get; set; } = MediaConentType.Json;

        public APIResource() : this(new StandardHttpClient(), new JsonSerializerSettings())
        {
        }

        public APIResource(IHttpClientCustomWrapper client, JsonSerializerSettings settings)
        {
            _client = client;
            _settings = settings ?? new JsonSerializerSettings();
        }

        public Task<T> GetAsync<T>() => SendAsync<T>(HttpMethod.Get, null, false, new string[0]);

        public Task<T> GetAsync<T>(params string[] pars) => SendAsync<T>(HttpMethod.Get, null, false, pars);

        public Task<T> PostAsync<T>(object data) => SendAsync<T>(HttpMethod.Post, data, true, new string[0]);

        public Task<T> PutAsync<T>(object data) => SendAsync<T>(HttpMethod.Put, data, true, new string[0]);

        public Task<T> DeleteAsync<T>(string id) => SendAsync<T>(HttpMethod.Delete, null, false, id);

        public Task<T> DeleteAsync<T>(string conId, string id) => SendAsync<T>(HttpMethod.Delete, null, false, conId, id);

        private Uri BuildUri(string[] pars)
        {
            var parts = (BaseURI ?? string.Empty).Split(new[] { '?' }, 2);
            var path = parts[0].Trim('/');
            foreach (var par in pars ?? new string[0])
                path += "/" + Uri.EscapeDataString(par ?? string.Empty);
            var query = parts.Length > 1 ? "?" + parts[1] : string.Empty;
            return new Uri((BaseAddress ?? EndpointUrl ?? string.Empty).TrimEnd('/') + "/" + path.TrimStart('/') + query);
        }

        private HttpContent BuildContent(object data)
        {
            if (MediaType == MediaConentType.FormUrlEncoded)
            {
                var fields = data == null
                    ? new Dictionary<string, string>()
                    : data.GetType().GetProperties().ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(data, null)));
                return new FormUrlEncodedContent(fields);
            }
            return new StringContent(JsonConvert.SerializeObject(data, _settings), Encoding.UTF8, MediaConentType.Json);
        }

        private async Task<T> SendAsync<T>(HttpMethod method, object data, bool hasBody, params string[] pars)
        {
            using (var request = new HttpRequestMessage(method, BuildUri(pars)))
            {
                if (!string.IsNullOrEmpty(Token))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                if (hasBody)
                    request.Content = BuildContent(data);

                using (var response = await _client.SendAsync(request).ConfigureAwait(false))
                {
                    var body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {ErrorText(body)}");
                    if (string.IsNullOrWhiteSpace(body))
                        return default(T);
                    return JsonConvert.DeserializeObject<T>(body, _settings);
                }
            }
        }

        /// <summary>
        /// The readable text of an error body: its Errors (plain or per key) or Message, else the body.
        /// </summary>
        private static string ErrorText(string body)
        {
            try
            {
                var complex = JsonConvert.DeserializeObject<ComplexErrorResponse>(body);
                if (complex?.Errors != null)
                    return string.Join("; ", complex.Errors.Select(e => e.Key + ": " + string.Join(", ", e.Value)));
            }
            catch (JsonException) { }
            try
            {
                var simple = JsonConvert.DeserializeObject<ErrorResponse>(body);
                if (!string.IsNullOrEmpty(simple?.Errors))
                    return simple.Errors;
                var message = JsonConvert.DeserializeObject<ResponseError>(body);
                if (!string.IsNullOrEmpty(message?.Message))
                    return message.Message;
            }
            catch (JsonException) { }
            return body;
        }

        public void Dispose()
        {
            _client?.Dispose();
        }
    }
}
