using Microsoft.Extensions.Hosting;

namespace Supervisor100.Services;

/// <summary>
/// Runs the task engine for the life of the service.
/// </summary>
public class Worker : BackgroundService
{
    private readonly IMasterService _masterService;

    public Worker(IMasterService masterService)
    {
        _masterService = masterService;
    }

    protected override Task ExecuteAsync(CancellationToken stoppingToken)
    {
        return _masterService.RunAsync(stoppingToken);
    }
}
