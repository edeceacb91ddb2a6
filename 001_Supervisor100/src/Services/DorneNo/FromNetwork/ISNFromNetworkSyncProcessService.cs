/*
 * Contract that processes a response string for a database and a SecureString dataset id, and
 * yields a nullable DateTime, so callers must handle a result with no date.
 */
using Supervisor100.Models.Common;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Services.DorneNo.Api;
using Supervisor100.DorneNo;
using Supervisor100.Utils;

namespace Supervisor100.Services.DorneNo.FromNetwork;

public interface ISNFromNetworkSyncProcessService
{
    Task<DateTime?> ProcessAsync(string database, System.Security.SecureString datasetId, string response);
}
