/*
 * Maps a SolviVanType to its sign-in service by resolving the concrete class from the service
 * provider, so the caller gets the instance with whatever lifetime that class was registered with.
 */
using Microsoft.Extensions.DependencyInjection;
using Supervisor100.Enums;
using Supervisor100.Services.SolviVan;

namespace Supervisor100.Factories;

/// <summary>
/// Returns the sign-in service of a SolviVanType.
/// </summary>
public class SolviVanFactory : ISolviVanFactory
{
    private readonly IServiceProvider _serviceProvider;

    public SolviVanFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public ISolviVanService Create(SolviVanType solviVanType)
    {
        // Any value other than User throws NotSupportedException carrying the enum name; a new
        // type needs both a case here and a registration of its class, or GetRequiredService
        // throws.
        return solviVanType switch
        {
            SolviVanType.User => _serviceProvider.GetRequiredService<SolviVanUserService>(),
            _ => throw new NotSupportedException(solviVanType.ToString())
        };
    }
}
