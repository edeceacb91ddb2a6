/*
 * Fetches invoice records for one database from the HTTP client registered as "DorneNoApi", using
 * a bearer token. QueryInvoices builds a relative endpoint and creates a request.
 * SetRequestHeadersDefault then attaches a user access token, obtained through the factory-made
 * service, and a JSON Accept header before the request is sent. A successful body is deserialized
 * as a JSON:API document into invoice models. Two more helpers build a dataset-scoped path from an
 * encrypted setting and set default headers on a whole client.
 */
using Supervisor100.Configuration;
using Supervisor100.Enums;
using Supervisor100Configuration.Extensions;
using Supervisor100.Factories;
using Supervisor100.Models.DorneNoApiModels;
using Supervisor100.Services.Cache;
using Microsoft.Extensions.Logging;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using JsonApiSerializer;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Supervisor100.Services.DorneNoApi
{
    public class SNApiService : ISNApiService
    {
        private readonly ILogger<SNApiService> _logger;
        private readonly ISqlQueryService _sqlQueryService;
        private readonly IApisConfiguration _apisConfiguration;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ISolviVanFactory _solviVanFactory;
        private readonly ISettingsService _settingsService;

        public SNApiService(ILogger<SNApiService> logger, ISqlQueryService sqlQueryService, IApisConfiguration apisConfiguration, IHttpClientFactory httpClientFactory, ISolviVanFactory solviVanFactory, ISettingsService settingsService)
        {
            _logger = logger;
            _sqlQueryService = sqlQueryService;
            _apisConfiguration = apisConfiguration;
            _httpClientFactory = httpClientFactory;
            _solviVanFactory = solviVanFactory;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Returns null on any non-success status, so callers must tell a failed call apart from an
        /// empty list. A filter is sent as the "filter" query parameter.
        /// </summary>
        public async Task<List<InvoiceModel>> QueryInvoices(string database, string filter = null)
        {
            // The filter is URL-escaped so spaces or ampersands cannot break the query string; for
            // filter "a b" the endpoint ends in "?filter=a%20b".
            var endpoint = "/api/v1/Invoices/query" + (filter == null ? "" : "?filter=" + Uri.EscapeDataString(filter));
            // The endpoint is relative, so it is resolved against the base address configured for
            // this named client.
            var client = _httpClientFactory.CreateClient("DorneNoApi");

            // The request and response are both disposed when the method returns.
            using var request = new HttpRequestMessage(HttpMethod.Get, endpoint);
            // Headers are set on this request only, leaving the shared client's default headers
            // untouched between concurrent calls.
            await SetRequestHeadersDefault(database, request);
            using var response = await client.SendAsync(request);

            if (response.IsSuccessStatusCode)
            {
                var jsonResponse = await response.Content.ReadAsStringAsync();
                // Define custom settings with the JsonApiSerializer
                var settings = new JsonApiSerializerSettings();
                // Return a List of Invoices parsed from the JSON API formatted data
                return JsonConvert.DeserializeObject<List<InvoiceModel>>(jsonResponse, settings);
            }

            return null;
        }

        #region Helpers

        private async Task<string> GetDatasetIdUrl(string database, string lastEndPointPart)
        {
            // The setting is stored encrypted and converted to plain text here; for dataset "d1"
            // and part "items" the method returns "datasets/d1/items".
            var datasetSecure = await _settingsService.GetSettingsCryptedAsync(database, "SysMod.P20", false);
            string dataset = datasetSecure.ToUnsecureString();
            return $"datasets/{dataset}/{lastEndPointPart}";
        }

        private async Task SetRequestHeadersDefault(string database, HttpRequestMessage request)
        {
            var solviVanService = _solviVanFactory.Create(SolviVanType.User);
            var token = await solviVanService.GetAccessTokenAsync(database, false);

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        private async Task SetHttpClientHeadersDefault(string database, HttpClient client)
        {
            var solviVanService = _solviVanFactory.Create(SolviVanType.User);
            var token = await solviVanService.GetAccessTokenAsync(database, false);

            // Accept is cleared first so repeated calls do not stack duplicate JSON entries.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        #endregion Helpers
    }
}
