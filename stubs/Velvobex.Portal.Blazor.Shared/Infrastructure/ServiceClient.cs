// Stand-in for the portal's service client: sends a request to "api/{its type name}"; a failure
// throws WebServiceException with the field errors of a validation problem.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using ServiceStack;

namespace Velvobex.Portal.Blazor.Shared.Infrastructure
{
    public class ServiceClient
    {
        private readonly HttpClient httpClient;

        public ServiceClient(HttpClient httpClient)
        {
            this.httpClient = httpClient;
        }

        public Task<T> GetAsync<T>(object request, NameValueCollection headers)
        {
            var query = request.GetType().GetProperties()
                .Select(p => (p.Name, Value: p.GetValue(request)))
                .Where(p => p.Value != null)
                .Select(p => p.Name + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            var message = new HttpRequestMessage(HttpMethod.Get, "api/" + request.GetType().Name + "?" + string.Join("&", query));
            foreach (string key in headers ?? new NameValueCollection())
            {
                message.Headers.Add(key, headers[key]);
            }
            return SendAsync<T>(message);
        }

        public Task<T> PostAsync<T>(object request)
        {
            return SendAsync<T>(new HttpRequestMessage(HttpMethod.Post, "api/" + request.GetType().Name)
            {
                Content = JsonContent.Create(request, request.GetType())
            });
        }

        private async Task<T> SendAsync<T>(HttpRequestMessage message)
        {
            using var response = await httpClient.SendAsync(message);
            if (!response.IsSuccessStatusCode)
            {
                var problem = response.Content.Headers.ContentType?.MediaType == "application/problem+json"
                    ? await response.Content.ReadFromJsonAsync<HttpValidationProblemDetails>()
                    : null;
                throw new WebServiceException(problem?.Title ?? response.ReasonPhrase)
                {
                    StatusCode = (int)response.StatusCode,
                    FieldErrors = problem?.Errors
                };
            }
            return await response.Content.ReadFromJsonAsync<T>();
        }
    }
}
