/*
 * Contract that processes one SubmissionModel asynchronously for a given database and SecureString
 * dataset id.
 */
using Supervisor100.Models.EReportingApiModels;

namespace Supervisor100.Services.DorneNo.EReporting;

public interface ISNEReportingSubmissionProcessService
{
    Task ProcessAsync(string database, System.Security.SecureString datasetId, SubmissionModel submission);
}
