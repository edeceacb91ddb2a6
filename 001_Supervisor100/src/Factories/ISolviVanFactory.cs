/*
 * Contract returning a SolviVan service picked by a SolviVanType value.
 */
using Supervisor100.Services.SolviVan;

namespace Supervisor100.Factories;

public interface ISolviVanFactory
{
    ISolviVanService Create(Enums.SolviVanType solviVanType);
}
