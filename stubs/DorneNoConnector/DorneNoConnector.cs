// Stand-in for the business network's SDK client, which can't be had: only the members the
// program calls, over HTTP to the network's base address.
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace Supervisor100.DorneNo
{
    /// <summary>
    /// Answer of the network to an uploaded sync package.
    /// </summary>
    public class SyncRequestModel
    {
        public Guid? SyncRequestId { get; set; }
        public string? Status { get; set; }
        public string? Message { get; set; }
    }

    public class DorneNoConnector
    {
        private readonly HttpClient _client;

        public DorneNoConnector(HttpClient client)
        {
            _client = client;
        }

        public async Task<Guid> CreateAppEnrollmentAsync()
        {
            var response = await _client.PostAsync("connector/v1/appEnrollments", null);
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<Guid>(await response.Content.ReadAsStringAsync());
        }

        public async Task<List<Guid>> GetAppEnrollmentsAsync()
        {
            return JsonConvert.DeserializeObject<List<Guid>>(await _client.GetStringAsync("connector/v1/appEnrollments")) ?? new List<Guid>();
        }

        public async Task<SyncRequestModel> UploadSyncRequestAsync(Guid appEnrollmentId, string zipPath, bool fullSync)
        {
            using var content = new ByteArrayContent(await File.ReadAllBytesAsync(zipPath));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
            var response = await _client.PostAsync($"connector/v1/appEnrollments/{appEnrollmentId}/syncRequests?fullSync={fullSync}", content);
            return response.IsSuccessStatusCode
                ? JsonConvert.DeserializeObject<SyncRequestModel>(await response.Content.ReadAsStringAsync()) ?? new SyncRequestModel()
                : new SyncRequestModel { Message = await response.Content.ReadAsStringAsync() };
        }

        public async Task<SyncRequestModel> GetSyncRequestAsync(Guid syncRequestId)
        {
            return JsonConvert.DeserializeObject<SyncRequestModel>(await _client.GetStringAsync($"connector/v1/syncRequests/{syncRequestId}")) ?? new SyncRequestModel();
        }
    }
}
