using JetBrains.Annotations;

namespace Supervisor100.Services.SolviVan;

/// <summary>
/// Configuration options for <see cref="SolviVanUserService"/>.
/// All properties have sensible defaults and only need to be overridden when
/// application-specific values are required.
/// </summary>
[PublicAPI]
public sealed class SolviVanTokenServiceOptions
{
	/// <summary>
	/// Delay before retrying a failed refresh-token persistence step.
	/// </summary>
	public TimeSpan PersistenceRetryDelay { get; init; } = TimeSpan.FromMinutes(1);

	/// <summary>
	/// Interval between periodic checks for an SDO-context reauthentication request.
	/// </summary>
	public TimeSpan ReauthenticationCheckDelay { get; init; } = TimeSpan.FromMinutes(5);

	/// <summary>
	/// Minimum delay applied to a refreshed access token, even when SolviVan returns an expired token.
	/// </summary>
	public TimeSpan RateLimitMinimumDelay { get; init; } = TimeSpan.FromSeconds(1);

	/// <summary>
	/// Fallback delay used when SolviVan does not return a valid positive access-token expiration.
	/// </summary>
	public TimeSpan RateLimitFallbackDelay { get; init; } = TimeSpan.FromMinutes(1);

	/// <summary>
	/// Maximum delay applied when SolviVan returns an unusually long access-token expiration.
	/// </summary>
	public TimeSpan RateLimitMaximumDelay { get; init; } = TimeSpan.FromHours(6);

	/// <summary>
	/// Minimum time kept before access-token expiration before the cached JWT is considered stale.
	/// </summary>
	public TimeSpan AccessTokenRefreshAdvance { get; init; } = TimeSpan.FromMinutes(2);

	/// <summary>
	/// Maximum random jitter added to the existing stale-token check.
	/// </summary>
	public TimeSpan AccessTokenRefreshJitterMaximum { get; init; } = TimeSpan.FromMinutes(2);

	/// <summary>
	/// Maximum random jitter added before the regular rate-limited SolviVan request.
	/// </summary>
	public TimeSpan RegularRefreshJitterMaximum { get; init; } = TimeSpan.FromSeconds(30);

	/// <summary>
	/// Provides the random factor used for regular refresh jitter. Defaults to a thread-safe random instance.
	/// </summary>
	internal Func<double> RegularRefreshJitterFactorProvider { get; init; } = Random.Shared.NextDouble;

	/// <summary>
	/// Provides the current time. Defaults to <see cref="TimeProvider.System"/>.
	/// </summary>
	public TimeProvider TimeProvider { get; init; } = TimeProvider.System;
}
