/*
 * Contract for a top-level runner that a cancellation token can stop, and that exposes a HaveTask
 * check.
 */
namespace Supervisor100.Supervisor;

public interface ISupervisorCompanyManager
{
    Task RunAsync(CancellationToken stoppingToken = default);
    bool HaveTask();
}
