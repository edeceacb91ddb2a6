using System.IO.Compression;
using Microsoft.Extensions.Logging;
using Supervisor100.DorneNo;
using Supervisor100.Exceptions;
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Utils;

/// <summary>
/// Builds the sync package of a batch of invoices and hands it to the network connector.
/// </summary>
public static class BatchSubmitter
{
    /// <summary>
    /// Zips the files and each document's UBL and PDF, decoded from base64, under the file names
    /// that its attachment rows give.
    /// </summary>
    public static void CreateZipFile(string archive, List<string> files, List<SyncSendingDoc100AttachmentModel> documentAttachmentModels)
    {
        using ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create);
        foreach (string file in files)
            zip.CreateEntryFromFile(file, Path.GetFileName(file));

        foreach (var documentAttachment in documentAttachmentModels)
        {
            var document = documentAttachment.SendingDocument;
            foreach (var (name, base64) in new[] { (document?.ubl?.name, document?.ubl?.base64), (document?.pdf?.name, document?.pdf?.base64) })
            {
                if (name == null || base64 == null || documentAttachment.AttachmentModels?.Any(a => a.fileName == name) != true)
                    continue;
                using Stream entry = zip.CreateEntry(name).Open();
                entry.Write(Convert.FromBase64String(base64));
            }
        }
    }

    public static Task<SyncRequestModel> UploadToDorneNoAsync(DorneNoConnector client, Guid appEnrollmentId, string zipArchiveName, bool fullSync)
    {
        return client.UploadSyncRequestAsync(appEnrollmentId, zipArchiveName, fullSync);
    }

    /// <summary>
    /// Polls the sync request until it completes; a failed request or a wait past maxWait minutes
    /// throws.
    /// </summary>
    public static async Task WaitForSyncCompleteAsync(DorneNoConnector client, Guid syncRequestId, int maxWait, ILogger logger)
    {
        var maxTime = DateTime.UtcNow.AddMinutes(maxWait);
        while (DateTime.UtcNow < maxTime)
        {
            var syncRequest = await client.GetSyncRequestAsync(syncRequestId);
            logger.LogInformation("Sync request {SyncRequestId} : {Status}", syncRequestId, syncRequest.Status);
            if (syncRequest.Status == "Completed")
                return;
            if (syncRequest.Status == "Failed")
                throw new TaskQueueNoRetryException(syncRequest.Message ?? "Sync request failed.");
            await Task.Delay(2000);
        }
        throw new TimeoutException($"Sync request {syncRequestId} not completed after {maxWait} minutes.");
    }
}
