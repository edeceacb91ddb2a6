/*
 * Contract for one asynchronous step that works from a CommonTaskQueue entry alone, with no
 * separate database or dataset id argument.
 */
using Supervisor100.Configuration.TaskErrorPolicy;
using Supervisor100.Models.Common;
using Supervisor100.Models.EReportingApiModels;
using Supervisor100.DorneNo;
using Supervisor100.Services.DorneNo.EReporting;
using Supervisor100.Utils;

namespace Supervisor100.Services.DorneNo.EReporting;

public interface ISNEReportingGetSendingsProcessService
{
    Task ProcessAsync(CommonTaskQueue commonTaskQueue);
}
