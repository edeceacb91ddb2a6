/*
 * Contract for a per-company task holder that adds tasks from CommonTaskQueue entries and runs
 * them for a company. Completion and error callbacks receive the ITaskQueue involved.
 */
using Supervisor100.Models.Common;
using Supervisor100.TaskQueue;

namespace Supervisor100.Supervisor;

public interface ISupervisorCompany
{
    Task OnCompleted(ITaskQueue taskQueue, CommonTaskQueue commonTaskQueue);
    Task OnError(ITaskQueue taskQueue, bool retry, CommonTaskQueue commonTaskQueue, Exception ex);
    Task<ITaskQueue> AddTask(CommonTaskQueue commonTaskQueue);
    void DumpTasks();
    Task RunTaskAsync(string company);
    bool HaveTask();
}
