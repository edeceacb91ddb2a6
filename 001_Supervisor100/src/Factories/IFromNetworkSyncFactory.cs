/*
 * Contract for building a sync process service from a nullable response string.
 */
using Supervisor100.Services.DorneNo.FromNetwork;

namespace Supervisor100.Factories;

public interface IFromNetworkSyncFactory
{
    ISNFromNetworkSyncProcessService Create(string? response);
}
