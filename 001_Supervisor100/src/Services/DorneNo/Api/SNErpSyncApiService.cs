/*
 * Drives the sync tasks of a dataset on the DorneNoApi client: a task is created, its package zip
 * is uploaded to a given URL, its totals and attachment are patched, and its status is polled
 * until it ends. Every dataset call goes through SendRawAsync, which adds JSON:API headers and
 * hands the request, with the company database, to IPolicyAuthorizationService. SendAsync turns
 * failed answers into HttpRequestException and parses successful ones with the JSON:API serializer
 * settings. The dataset id is kept as a SecureString and turned into plain text only to build the
 * URL.
 */
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using JsonApiSerializer;
using Newtonsoft.Json;
using Supervisor100.Models.SyncTaskModels;
using Supervisor100Configuration.Extensions;

namespace Supervisor100.Services.DorneNo.Api
{
    /// <summary>
    /// JSON:API calls on the sync tasks of a dataset of the business network.
    /// </summary>
    public class SNErpSyncApiService : ISNErpSyncApiService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IPolicyAuthorizationService _policyAuthorizationService;

        public SNErpSyncApiService(IHttpClientFactory httpClientFactory, IPolicyAuthorizationService policyAuthorizationService)
        {
            _httpClientFactory = httpClientFactory;
            _policyAuthorizationService = policyAuthorizationService;
        }

        public async Task<SynchroTaskModel> CreateSyncTaskAsync(string database, SecureString datasetId, string contentModel)
        {
            // The caller supplies the complete JSON:API body text, which is sent as it is; the
            // answer is parsed into SynchroTaskModel.
            return await SendAsync<SynchroTaskModel>(database, HttpMethod.Post, $"datasets/{datasetId.ToUnsecureString()}/syncTasks", contentModel);
        }

        public async Task<SynchroTaskModel> GetSyncTaskAsync(string database, SecureString dataSetId, string syncTaskId, bool details = false)
        {
            // details adds include=attachment so the attachment resource is asked for with the
            // task.
            string include = details ? "?include=attachment" : "";
            return await SendAsync<SynchroTaskModel>(database, HttpMethod.Get, $"datasets/{dataSetId.ToUnsecureString()}/syncTasks/{syncTaskId}{include}");
        }

        public async Task<SynchroTaskModelWithErrors> GetSyncTaskWithErrorsAsync(string database, SecureString dataSetId, string syncTaskId)
        {
            // The two requests run one after the other; if either throws, the exception propagates
            // and no partial model is returned.
            return new SynchroTaskModelWithErrors
            {
                SynchroTaskModel = await GetSyncTaskAsync(database, dataSetId, syncTaskId),
                Errors = await SendAsync<List<SyncError>>(database, HttpMethod.Get, $"datasets/{dataSetId.ToUnsecureString()}/syncTasks/{syncTaskId}/errors")
            };
        }

        public async Task<bool> UploadZipFileAsync(string urlUpload, Stream fileStream)
        {
            using var content = new StreamContent(fileStream);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
            // The upload uses an unnamed client without the policy service, so urlUpload must be
            // an absolute URL, no authorization is added here, and a failure is reported only as
            // false. The caller keeps ownership of the stream.
            using var response = await _httpClientFactory.CreateClient().PutAsync(urlUpload, content);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> UploadZipFileAsync(string urlUpload, string filePath)
        {
            // The file stream is opened here and disposed once the upload has finished.
            await using var stream = File.OpenRead(filePath);
            return await UploadZipFileAsync(urlUpload, stream);
        }

        /// <summary>
        /// Sends the totals and the uploaded attachment of the task, which marks it ready.
        /// </summary>
        public async Task<bool> UpdateSyncTaskAsync(string database, SecureString datasetId, SynchroTaskModel updateModel)
        {
            // A missing summary sends zero for every total; otherwise each nullable total becomes
            // 0 when null and is cast to int.
            var summary = updateModel.SyncSummary ?? new SyncSummary();
            // The body holds only the task id and type, the totals and the attachment reference; a
            // null attachment sends a null type and id.
            var body = new SynchroUpdateModel
            {
                data = new SynchroUpdateData
                {
                    id = updateModel.Id,
                    type = updateModel.Type,
                    meta = new SynchroUpdateMeta
                    {
                        totalInvoices = (int)(summary.TotalInvoices ?? 0),
                        totalPayments = (int)(summary.TotalPayments ?? 0),
                        totalCompanies = (int)(summary.TotalCompanies ?? 0),
                        totalContacts = (int)(summary.TotalContacts ?? 0),
                        totalGlAccounts = (int)(summary.TotalGlAccounts ?? 0),
                        totalGlAccountEntries = (int)(summary.TotalGlAccountEntries ?? 0),
                        totalCustomFields = (int)(summary.TotalCustomFields ?? 0)
                    },
                    relationships = new SynchroUpdateRelationships
                    {
                        attachment = new SynchroUpdateAttachment
                        {
                            data = new SynchroUpdateAttachmentData { type = updateModel.Attachment?.Data?.Type, id = updateModel.Attachment?.Data?.Id }
                        }
                    }
                }
            };
            // Unlike the other calls, the answer body is neither read nor parsed, and only the
            // success of the status code is returned.
            using var response = await SendRawAsync(database, HttpMethod.Patch, $"datasets/{datasetId.ToUnsecureString()}/syncTasks/{updateModel.Id}", JsonConvert.SerializeObject(body));
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Polls the task until it completes (true) or fails (false); false too when maxMin
        /// minutes pass first.
        /// </summary>
        public async Task<bool> WaitForSyncCompleteAsync(string database, SecureString dataSetId, string syncTaskId, int maxMin)
        {
            // The deadline is fixed on entry. With maxMin at 10, the two-second pauses allow at
            // most about 300 polls, and fewer because each request also takes time.
            var maxTime = DateTime.UtcNow.AddMinutes(maxMin);
            while (DateTime.UtcNow < maxTime)
            {
                var task = await GetSyncTaskAsync(database, dataSetId, syncTaskId);
                // Statuses are compared as exact strings, and any other value keeps the loop
                // polling. A failed request throws out of the loop instead of returning false.
                if (task.Status == "Completed")
                    return true;
                if (task.Status == "Failed")
                    return false;
                // The pause cannot be cancelled, and the deadline is checked only at the top of
                // the loop, so the wait can run past maxMin by up to one pause plus one request.
                await Task.Delay(2000);
            }
            return false;
        }

        private async Task<T> SendAsync<T>(string database, HttpMethod method, string url, string? body = null)
        {
            using var response = await SendRawAsync(database, method, url, body);
            string json = await response.Content.ReadAsStringAsync();
            // The body is read before the status check so that its text goes into the exception
            // message, together with the method, the URL and the status code.
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"{method} {url} : {(int)response.StatusCode} {json}");
            // JsonApiSerializerSettings reads the JSON:API document, with its data, attributes and
            // relationships, into T.
            return JsonConvert.DeserializeObject<T>(json, new JsonApiSerializerSettings())!;
        }

        private Task<HttpResponseMessage> SendRawAsync(string database, HttpMethod method, string url, string? body)
        {
            // The URL is relative, so it resolves against the DorneNoApi base address, to which
            // Program adds a trailing slash.
            var request = new HttpRequestMessage(method, url);
            // Both the Accept header and the body content type use the JSON:API media type.
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/vnd.api+json"));
            if (body != null)
                request.Content = new StringContent(body, Encoding.UTF8, "application/vnd.api+json");
            // A named client is created from the factory on each call, and the request goes to the
            // policy service together with the database, which performs the send under its retry
            // policy.
            return _policyAuthorizationService.SendWithRetryPolicyAsync(_httpClientFactory.CreateClient("DorneNoApi"), request, database);
        }
    }
}
