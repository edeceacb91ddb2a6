/*
 * Polls the company databases in passes until the token is cancelled. Each pass lists the
 * databases that hold a task queue, fetches the due tasks of each one, and runs those tasks one
 * after another, never in parallel. Each task is dispatched on its TaskId string to a service
 * resolved from a new DI scope. Its row, keyed by Order, is then deleted on success or given the
 * Failed status event on an exception. The _haveTask flag links the passes: a pass that ran any
 * task is followed at once by the next, while an empty pass first waits PollingDelay seconds.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Supervisor100.Configuration;
using Supervisor100.Logging;
using Supervisor100.Models.Common;
using Supervisor100.Models.Sage100Models;
using Supervisor100.Services.DigitalNetwork.SendingDocuments;
using Supervisor100.Services.DorneNoApi;
using Supervisor100.Services.SXP;

namespace Supervisor100.Services;

/// <summary>
/// The task engine: until stopped, takes the due tasks of each company database and runs each by
/// its TaskId. A task that ends well is deleted; one that throws is marked failed.
/// </summary>
public class MasterService : IMasterService
{
    private readonly ILogger<MasterService> _logger;
    private readonly ISqlQueryService _sqlQueryService;
    private readonly IWorkerConfiguration _workerConfiguration;
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Reset at the start of each pass and set by RunCompanyTasksAsync as soon as a task is taken,
    /// so after a pass it tells RunAsync and HaveTask whether that pass found work.
    /// </summary>
    private bool _haveTask;

    public MasterService(ILogger<MasterService> logger, ISqlQueryService sqlQueryService, IWorkerConfiguration workerConfiguration, IServiceProvider serviceProvider)
    {
        _logger = logger;
        _sqlQueryService = sqlQueryService;
        _workerConfiguration = workerConfiguration;
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Whether the last pass found a task to run.
    /// </summary>
    public bool HaveTask() => _haveTask;

    public async Task RunAsync(CancellationToken stoppingToken = default)
    {
        while (!stoppingToken.IsCancellationRequested)
        {
            _haveTask = false;
            try
            {
                foreach (var company in await _sqlQueryService.GetEInvoicingDatabasesAsync(stoppingToken))
                    await RunCompanyTasksAsync(company.Database, stoppingToken);
            }
            catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
            {
                // An error while listing databases, or one thrown from the task bookkeeping, ends
                // only the current pass and is logged. Once cancellation is requested, the filter
                // lets the exception leave RunAsync instead.
                _logger.LogError(ex, "Task pass failed.");
            }

            if (!_haveTask)
            {
                try
                {
                    // PollingDelay is read as seconds, so 30 gives a 30 s pause. A cancellation
                    // during the pause is swallowed so that the while test ends the loop normally.
                    await Task.Delay(TimeSpan.FromSeconds(_workerConfiguration.PollingDelay), stoppingToken);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
    }

    private async Task RunCompanyTasksAsync(string database, CancellationToken stoppingToken)
    {
        // The two empty lists exclude no order, so every due task the SQL returns is run.
        var tasks = await _sqlQueryService.GetListTaskAsync(database, new List<int>(), new List<Tuple<string, int>>());
        foreach (var task in tasks)
        {
            // Checked only between tasks: a running task is not interrupted, and the tasks not yet
            // started stay in the queue.
            if (stoppingToken.IsCancellationRequested)
                return;
            _haveTask = true;
            // Scoped to one task: the finally block clears it, so logs written between tasks carry
            // no company.
            SageLogMetadata.CurrentCompany = database;
            try
            {
                _logger.LogInformation("Task {TaskId} ({Order}) started for {Database}.", task.TaskId, task.Order, database);
                await RunTaskAsync(database, task);
                // The delete comes after RunTaskAsync returns. If the delete itself throws, the
                // catch below marks the finished task Failed.
                await _sqlQueryService.DeleteTaskAsync(database, task.Order);
                _logger.LogInformation("Task {TaskId} ({Order}) done for {Database}.", task.TaskId, task.Order, database);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Task {TaskId} ({Order}) failed for {Database}.", task.TaskId, task.Order, database);
                // If this update throws, the exception leaves the loop and ends the whole pass in
                // RunAsync, skipping the remaining tasks and databases.
                await _sqlQueryService.UpdateTaskAsync(database, CommonTaskStatusEvent.Failed, task.Order);
            }
            finally
            {
                SageLogMetadata.CurrentCompany = null;
            }
        }
    }

    private async Task RunTaskAsync(string database, CommonTaskQueue task)
    {
        // One scope per task, disposed when the method returns, so scoped services are not shared
        // between tasks.
        using var scope = _serviceProvider.CreateScope();
        var services = scope.ServiceProvider;
        switch (task.TaskId)
        {
            case "Sup.Sxp.Sync.UnlinkUser":
                await services.GetRequiredService<ISXP_UnlinkUser>().UnlinkUser(database);
                break;
            case "Sup.Sxp.Sync.UpdateRole":
                await services.GetRequiredService<ISXP_UpdateUserRole>().UpdateUserRole(database);
                break;
            case "Sup.SN.Sync.SendDocuments":
                // A null Parameters becomes "", which deserializes to null and throws here, so the
                // task ends Failed.
                var documents = JsonConvert.DeserializeObject<Sage100SyncSendingDocumentsModel>(task.Parameters ?? "")
                    ?? throw new InvalidOperationException("Task queue parameters are missing.");
                await services.GetRequiredService<ISNSendingDocumentService>().PostDocumentAsync(database, documents);
                break;
            case "Sup.SN.Sync.QueryInvoices":
                // A null answer counts as an error and fails the task; a non-null one is only
                // logged as JSON.
                var invoices = await services.GetRequiredService<ISNApiService>().QueryInvoices(database)
                    ?? throw new InvalidOperationException("The network answered the invoice query with an error.");
                _logger.LogInformation("Invoices of {Database} : {Invoices}", database, JsonConvert.SerializeObject(invoices));
                break;
            default:
                // An unknown TaskId throws, so its row is kept and marked Failed rather than
                // deleted.
                throw new NotSupportedException($"No service runs the task {task.TaskId}.");
        }
    }
}
