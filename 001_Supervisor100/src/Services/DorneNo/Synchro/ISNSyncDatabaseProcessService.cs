/*
 * Contract that processes a database synchronisation from a CommonTaskQueue entry, and reports
 * only completion or an exception through the returned Task.
 */
using Supervisor100.Configuration.TaskErrorPolicy;
using Supervisor100.Models.Common;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.SynchroModels.SyncModels;
using Supervisor100.Supervisor;
using Supervisor100.Utils;

namespace Supervisor100.Services.DorneNo.Synchro;
public interface ISNSyncDatabaseProcessService
{
    Task Process(CommonTaskQueue commonTaskQueue);
}
