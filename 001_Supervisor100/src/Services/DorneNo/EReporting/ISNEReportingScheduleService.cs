/*
 * Contract to create or update a schedule for a task id within a database and dataset, with the
 * calendar kind chosen from an enum.
 */
using Supervisor100.DorneNo;

namespace Supervisor100.Services.DorneNo.EReporting;

public interface ISNEReportingScheduleService
{
    Task CreateOrUpdateScheduleAsync(string database, System.Security.SecureString datasetId, string taskId, Enums.Sage100EReportingCalendarType calendarType);
}
