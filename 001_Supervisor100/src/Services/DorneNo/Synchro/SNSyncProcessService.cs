using JsonApiSerializer;
using Newtonsoft.Json;
using Supervisor100.Exceptions;
using Supervisor100.Models.SyncTaskModels;
using Supervisor100.Models.SynchroModels.SyncModels;
using Supervisor100.Services.Cache;
using Supervisor100.Services.DorneNo.Api;

namespace Supervisor100.Services.DorneNo.Synchro;

/// <summary>
/// Hands a sync package to the business network: a sync task is created on the company's dataset,
/// the package uploaded, the task marked ready and its outcome awaited.
/// </summary>
public class SNSyncProcessService : ISNSyncProcessService
{
    private readonly ISettingsService _settingsService;
    private readonly ISNErpSyncApiService _syncApiService;

    public SNSyncProcessService(ISettingsService settingsService, ISNErpSyncApiService syncApiService)
    {
        _settingsService = settingsService;
        _syncApiService = syncApiService;
    }

    /// <summary>
    /// True when the sync completes; a sync that fails on the data throws
    /// TaskQueueNoRetryException with the network's errors.
    /// </summary>
    public async Task<bool> Process(SyncProcessModel model)
    {
        var datasetId = await _settingsService.GetSettingsCryptedAsync(model.Database, "SysMod.P20");
        string content = JsonConvert.SerializeObject(new SynchroTaskModel
        {
            PackageType = model.SynchroType.ToString(),
            SyncSummary = model.SyncSummary
        }, new JsonApiSerializerSettings());
        var syncTask = await _syncApiService.CreateSyncTaskAsync(model.Database, datasetId, content);

        if (!await _syncApiService.UploadZipFileAsync(syncTask.Attachment.Data.UploadUrl, model.FileSyncPath))
            throw new InvalidOperationException($"Upload of the sync task {syncTask.Id} failed.");
        if (!await _syncApiService.UpdateSyncTaskAsync(model.Database, datasetId, syncTask))
            throw new InvalidOperationException($"Update of the sync task {syncTask.Id} failed.");

        if (await _syncApiService.WaitForSyncCompleteAsync(model.Database, datasetId, syncTask.Id, model.MaxWait))
            return true;

        var result = await _syncApiService.GetSyncTaskWithErrorsAsync(model.Database, datasetId, syncTask.Id);
        if (result.Errors?.Count > 0)
            throw new TaskQueueNoRetryException(string.Join(" ; ", result.Errors.Select(e => $"{e.Key} : {e.Message}")));
        return false;
    }
}
