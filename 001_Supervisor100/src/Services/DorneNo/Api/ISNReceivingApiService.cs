/*
 * Declares an asynchronous contract where every member takes a database name and a dataset id held
 * as a SecureString. Two members return lists of SynchroTaskModel, one turns a task id into a
 * plain string, and two turn a string into a ReceivedDocumentInfo or an
 * SNReceivingStatusInvoiceModel.
 */
using Supervisor100.Configuration.TaskErrorPolicy;
using Supervisor100.Models.Common;
using Supervisor100.Models.Sage100NotificationQueueModels;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.SyncTaskModels;
using Supervisor100.DorneNo;
using Supervisor100.Utils;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Supervisor100.Models.SynchroModels;

namespace Supervisor100.Services.DorneNo.Api;

public interface ISNReceivingApiService
{
    Task<List<SynchroTaskModel>> GetListSyncTaskFromNetworkAsync(string database, System.Security.SecureString datasetId);
    /// <summary>
    /// Returns unparsed text rather than a model, and the two members below take a string of that
    /// same type.
    /// </summary>
    Task<string> GetFromNetworkResponseFromTaskIdAsync(string database, System.Security.SecureString datasetId, string taskId);
    /// <summary>
    /// The third argument is a string named response, not a task id, so callers pass text here
    /// rather than the id itself.
    /// </summary>
    Task<ReceivedDocumentInfo> GetReceivedDocumentsNotifCommandFromTaskIdAsync(string database, System.Security.SecureString datasetId, string response);
    Task<List<SynchroTaskModel>> GetListSyncTaskStatusFromNetworkAsync(string database, System.Security.SecureString datasetId);
    Task<SNReceivingStatusInvoiceModel> GetUpdatedStatusInvoiceFromTaskIdAsync(string database, System.Security.SecureString datasetId, string response);
}
