/*
 * Contract for a cancellable async run plus a boolean HaveTask check.
 */
namespace Supervisor100.Services;

public interface IMasterService
{
    Task RunAsync(CancellationToken stoppingToken = default);
    bool HaveTask();
}
