using System;
using System.Net.Http;
using System.Security;
using Supervisor100Configuration.Extensions;

namespace Supervisor100.OpenTelemetry
{
    /// <summary>
    /// Factory pour créer le HttpClient OTLP avec le header tenant ID
    /// </summary>
    public static class OtlpHttpClientFactory
    {
        /// <summary>
        /// Crée un HttpClient avec le header X-Tenant-Id pour l'export OTLP HTTP/protobuf
        /// </summary>
        /// <param name="tenantId">Tenant ID</param>
        /// <returns>HttpClient configuré</returns>
        public static HttpClient CreateHttpClient(string tenantId, SecureString otelApiKey)
        {
            // Each call builds a new client with a 30-second timeout, so a stalled export gives up
            // instead of hanging.
            var httpClient = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(30)
            };

            // A null or empty tenant ID sends no X-Tenant-Id header at all.
            if (!String.IsNullOrEmpty(tenantId))
            {
                httpClient.DefaultRequestHeaders.Add("X-Tenant-Id", tenantId);
            }

            if (otelApiKey != null)
            {
                // The key is turned back into a plain string because header values are text; a
                // null key sends no api-key header.
                httpClient.DefaultRequestHeaders.Add("api-key", otelApiKey.ToUnsecureString());
            }

            return httpClient;
        }
    }
}
