using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;
using Supervisor100.Models.EReportingApiModels;

namespace Supervisor100.Services.DorneNo.Api
{
    /// <summary>
    /// E-Reporting API Service
    /// </summary>
    public interface ISNEReportingApiService
    {
        /// <summary>
        /// Create a new reporting schedule
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="contentModel">Reporting schedule content model (JSON)</param>
        /// <returns>Created reporting schedule</returns>
        Task<ReportingScheduleModel> CreateReportingScheduleAsync(string database, SecureString datasetId, string contentModel);

        /// <summary>
        /// Delete a reporting schedule
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="reportingScheduleId">Reporting schedule ID</param>
        /// <returns>True if deletion was successful</returns>
        Task<bool> DeleteReportingScheduleAsync(string database, SecureString datasetId, string reportingScheduleId);

        /// <summary>
        /// Delete a reporting schedule (v1 endpoint)
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="reportingScheduleId">Reporting schedule ID</param>
        /// <returns>True if deletion was successful</returns>
        Task<bool> DeleteReportingScheduleV1Async(string database, SecureString datasetId, string reportingScheduleId);

        /// <summary>
        /// Get all reporting schedules for a company
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="siren">Company SIREN</param>
        /// <returns>List of reporting schedules</returns>
        Task<List<ReportingScheduleModel>> GetAllReportingSchedulesAsync(string database, SecureString datasetId, string siren);

        /// <summary>
        /// Get a specific reporting schedule
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="reportingScheduleId">Reporting schedule ID</param>
        /// <returns>Reporting schedule details</returns>
        Task<ReportingScheduleModel> GetReportingScheduleAsync(string database, SecureString datasetId, string reportingScheduleId);

        /// <summary>
        /// Get a specific reporting schedule (v1 endpoint)
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="reportingScheduleId">Reporting schedule ID</param>
        /// <returns>Reporting schedule details</returns>
        Task<ReportingScheduleModel> GetReportingScheduleV1Async(string database, SecureString datasetId, string reportingScheduleId);

        /// <summary>
        /// Register a new file for E-Reporting upload
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="contentModel">File registration content model (JSON)</param>
        /// <returns>Registration response</returns>
        Task<FileUploadResponseModel> RegisterFileAsync(string database, SecureString datasetId, string contentModel);

        /// <summary>
        /// Get file details by ID
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="fileId">File ID</param>
        /// <returns>File details</returns>
        Task<FileDetailModel> GetFileAsync(string database, SecureString datasetId, string fileId);

        /// <summary>
        /// Get all files for a company
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="siren">Company SIREN</param>
        /// <param name="siret">Optional establishment SIRET</param>
        /// <param name="dateFrom">Optional start date filter</param>
        /// <param name="dateTo">Optional end date filter</param>
        /// <param name="reportingType">Optional reporting type filter</param>
        /// <param name="status">Optional status filter</param>
        /// <param name="pageToken">Optional pagination token</param>
        /// <returns>List of files</returns>
        Task<List<FileListItemModel>> GetAllFilesAsync(string database, SecureString datasetId, string siren, string siret = null, string dateFrom = null, string dateTo = null, string reportingType = null, string status = null, string pageToken = null);

        /// <summary>
        /// Wait for file upload to complete
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="fileId">File ID</param>
        /// <param name="maxSeconds">Maximum seconds to wait</param>
        /// <returns>True if upload completed successfully</returns>
        Task<bool> WaitForUploadCompleteAsync(string database, SecureString datasetId, string fileId, int maxSeconds);

        /// <summary>
        /// Delete a file
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="fileId">File ID</param>
        /// <returns>True if deletion was successful</returns>
        Task<bool> DeleteFileAsync(string database, SecureString datasetId, string fileId);

        /// <summary>
        /// Get all submissions for a company
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="siren">Company SIREN</param>
        /// <returns>List of submissions</returns>
        Task<List<SubmissionModel>> GetAllSubmissionsAsync(string database, SecureString datasetId, string siren);

        /// <summary>
        /// Get a specific submission
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="submissionId">Submission ID</param>
        /// <returns>Submission details</returns>
        Task<SubmissionModel> GetSubmissionAsync(string database, SecureString datasetId, string submissionId);

        /// <summary>
        /// Start a submission by period
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="contentModel">Submission content model (JSON)</param>
        /// <returns>Submission response</returns>
        Task<StartSubmissionResponseModel> StartSubmissionByPeriodAsync(string database, SecureString datasetId, string contentModel);

        /// <summary>
        /// Start a submission from a draft
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="contentModel">Submission content model (JSON)</param>
        /// <returns>Submission response</returns>
        Task<StartSubmissionResponseModel> StartSubmissionFromDraftAsync(string database, SecureString datasetId, string contentModel);

        /// <summary>
        /// Trigger a scheduled submission
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="datasetId">Dataset ID</param>
        /// <param name="scheduleId">Schedule ID</param>
        /// <param name="time">Trigger time</param>
        /// <returns>Submission ID</returns>
        Task<string> TriggerScheduledSubmissionAsync(string database, SecureString datasetId, string scheduleId, string time);
    }
}
