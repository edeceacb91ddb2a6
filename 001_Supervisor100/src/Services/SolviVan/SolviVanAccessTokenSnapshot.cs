/*
 * Immutable record pairing an access token string with a generation number.
 */
namespace Supervisor100.Services.SolviVan;

public sealed record SolviVanAccessTokenSnapshot(string AccessToken, long Generation);
