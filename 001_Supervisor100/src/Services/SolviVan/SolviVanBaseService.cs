/*
 * Hands out access tokens per cache key, which the derived class builds from the database. A
 * cached token still valid is returned without locking. Otherwise a per-key semaphore lets one
 * caller at a time re-check the cache and post a refresh_token grant to oauth/token. Failed grants
 * are sorted into categories: a refused refresh token blocks further grants until a different one
 * appears, and rate limiting pushes back the next scheduled refresh. A rotated refresh token is
 * kept in memory until it is stored crypted in the settings. The abstract members supply the
 * audience, client id, refresh token, HTTP client name, settings key and cache key of each token
 * type.
 */
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Supervisor100.Caches;
using Supervisor100.Configuration;
using Supervisor100.Enums;
using Supervisor100.Models.SolviVanModels;
using Supervisor100.Services.Cache;
using Supervisor100Configuration.Extensions;

namespace Supervisor100.Services.SolviVan
{
    /// <summary>
    /// Access tokens granted by the sign-in service from a refresh token: cached per database,
    /// refreshed one at a time, with the rotated refresh token stored crypted in the settings.
    /// </summary>
    public abstract class SolviVanBaseService : ISolviVanService
    {
        /// <summary>
        /// One SemaphoreSlim(1, 1) per cache key, created on first use and kept. The regular path
        /// and the 401 path share it, so two grants for one key never overlap.
        /// </summary>
        private readonly ConcurrentDictionary<string, SemaphoreSlim> _gates = new();
        /// <summary>
        /// Earliest time for the next regular grant. It is set after a success from the token
        /// lifetime, and after a rate limit from Retry-After or the fallback delay.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTimeOffset> _nextRegularRefresh = new();
        /// <summary>
        /// Rotated refresh tokens whose write to the settings has not yet succeeded. They take
        /// precedence over the settings value, which may still hold the previous token.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _unsavedRefreshTokens = new();
        /// <summary>
        /// A refresh token refused with invalid_grant, and the time from which the settings may be
        /// checked again for a different one.
        /// </summary>
        private readonly ConcurrentDictionary<string, (string refreshToken, DateTimeOffset nextCheck)> _reauthenticationRequired = new();

        private readonly ILogger<SolviVanBaseService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly TokensCache _tokensCache;
        private readonly ISettingsService _settingsService;
        private readonly SolviVanTokenServiceOptions _options;
        private readonly JwtSecurityTokenHandler _handler = new();

        protected SolviVanBaseService(
            ILogger<SolviVanBaseService> logger,
            IHttpClientFactory httpClientFactory,
            ISqlQueryService sqlQueryService,
            IApisConfiguration apisConfiguration,
            TokensCache tokensCache,
            IServiceProvider serviceProvider,
            ISettingsService settingsService,
            ILogsConfiguration logsConfiguration,
            SolviVanTokenServiceOptions? options = null)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
            _tokensCache = tokensCache;
            _settingsService = settingsService;
            // Without options, the defaults of SolviVanTokenServiceOptions apply.
            _options = options ?? new SolviVanTokenServiceOptions();
        }

        protected abstract Task<SecureString> GetAudience(string database);
        protected abstract Task<SecureString> GetClientId(string database);
        protected abstract Task<SecureString> GetRefreshToken(string database);
        protected abstract string GetHttpClientId();
        protected abstract SolviVanType GetSolviVanType();
        protected abstract string GetSettingsIdRefreshToken();
        protected abstract string GetAccessTokenCacheKey(string database);

        /// <summary>
        /// Clock, delays and jitter all go through the configured TimeProvider.
        /// </summary>
        private DateTimeOffset Now => _options.TimeProvider.GetUtcNow();

        /// <inheritdoc/>
        public async Task<string> GetAccessTokenAsync(string database, bool forceRefresh = false)
        {
            // With forceRefresh, the cached token is not returned even when still valid.
            return (await GetSnapshotAsync(database, forceRefresh, CancellationToken.None)).AccessToken;
        }

        /// <inheritdoc/>
        public async Task<string> GetAccessTokenAsync(string database, CancellationToken cancellationToken)
        {
            return (await GetSnapshotAsync(database, false, cancellationToken)).AccessToken;
        }

        /// <inheritdoc/>
        public Task<SolviVanAccessTokenSnapshot> GetAccessTokenSnapshotAsync(string database, CancellationToken cancellationToken)
        {
            return GetSnapshotAsync(database, false, cancellationToken);
        }

        /// <inheritdoc/>
        public Task<string> RefreshAfterUnauthorizedAsync(string database, string failedAccessToken, CancellationToken cancellationToken = default)
        {
            return RefreshAfterUnauthorizedAsync(database, current => current.AccessToken == failedAccessToken, cancellationToken);
        }

        /// <inheritdoc/>
        public Task<string> RefreshAfterUnauthorizedAsync(string database, string failedAccessToken, long failedAccessTokenGeneration, CancellationToken cancellationToken = default)
        {
            // Both the generation and the token string must match for the cached token to count as
            // the one that failed.
            return RefreshAfterUnauthorizedAsync(database, current => current.Generation == failedAccessTokenGeneration && current.AccessToken == failedAccessToken, cancellationToken);
        }

        /// <summary>
        /// A JWT is valid until its expiry less the refresh advance and a random jitter.
        /// </summary>
        public bool IsValidToken(string tokenString)
        {
            // A null, empty or non-JWT string counts as invalid, which leads the caller to request
            // a new token.
            if (string.IsNullOrEmpty(tokenString) || !_handler.CanReadToken(tokenString))
                return false;
            var jitter = _options.AccessTokenRefreshJitterMaximum * _options.RegularRefreshJitterFactorProvider();
            // Example: with an advance of 5 min, a jitter maximum of 60 s and a factor of 0.5, a
            // token expiring in under 5 min 30 s is already treated as invalid.
            return _handler.ReadJwtToken(tokenString).ValidTo > (Now + _options.AccessTokenRefreshAdvance + jitter).UtcDateTime;
        }

        private async Task<string> RefreshAfterUnauthorizedAsync(string database, Func<SolviVanAccessTokenSnapshot, bool> isCurrent, CancellationToken cancellationToken)
        {
            string key = GetAccessTokenCacheKey(database);
            // Same gate as GetSnapshotAsync, so a 401 refresh waits for a regular refresh of the
            // same key and can then reuse its token.
            var gate = _gates.GetOrAdd(key, _ => new SemaphoreSlim(1, 1));
            await gate.WaitAsync(cancellationToken);
            try
            {
                var current = _tokensCache.Get(key);
                // Another caller already replaced the token that failed: that one is used.
                if (current != null && !isCurrent(current))
                    return current.AccessToken;
                // Reached when the cache is empty or still holds the failed token. regular: false
                // skips the wait for the scheduled refresh time.
                return (await RequestTokenAsync(database, key, regular: false, cancellationToken)).AccessToken;
            }
            finally
            {
                gate.Release();
            }
        }

        private async Task<SolviVanAccessTokenSnapshot> GetSnapshotAsync(string database, bool forceRefresh, CancellationToken cancellationToken)
        {
            string key = GetAccessTokenCacheKey(database);
            var cached = _tokensCache.Get(key);
            // Fast path without the gate; the cache is read again under the gate below.
            if (!forceRefresh && cached != null && IsValidToken(cached.AccessToken))
                return cached;

            var gate = _gates.GetOrAdd(key, _ => new SemaphoreSlim(1, 1));
            await gate.WaitAsync(cancellationToken);
            try
            {
                // A refresh made while this caller waited at the gate is reused.
                var current = _tokensCache.Get(key);
                // Under forceRefresh, only a token of a newer generation than the one seen before
                // waiting is reused. Example: cached generation 4, another caller stored 5, and 5
                // is returned; if the cache still holds 4, a new grant is requested.
                if (current != null && IsValidToken(current.AccessToken) && (!forceRefresh || current.Generation != cached?.Generation))
                    return current;
                // Regular requests honour the scheduled refresh time; forced ones do not.
                return await RequestTokenAsync(database, key, regular: !forceRefresh, cancellationToken);
            }
            finally
            {
                gate.Release();
            }
        }

        /// <summary>
        /// Asks the sign-in service for a new access token with the refresh-token grant.
        /// </summary>
        private async Task<SolviVanAccessTokenSnapshot> RequestTokenAsync(string database, string key, bool regular, CancellationToken cancellationToken)
        {
            // A rotated token not yet stored wins over the settings value; a null settings value
            // becomes "".
            string refreshToken = _unsavedRefreshTokens.TryGetValue(key, out var unsaved)
                ? unsaved
                : (await GetRefreshToken(database)).ToUnsecureString() ?? "";

            if (_reauthenticationRequired.TryGetValue(key, out var reauthentication))
            {
                // The refresh token was refused: only a new one, written by a reauthentication in
                // the accounting program, is tried, and only once per check delay.
                if (reauthentication.refreshToken == refreshToken || Now < reauthentication.nextCheck)
                {
                    // Example: refused at T with a 10 min check delay. Until T+10 every call
                    // throws. At T+10 with the same token, the check moves to T+20 and the call
                    // throws again. With a different token, the entry is removed below and the
                    // grant goes ahead.
                    if (Now >= reauthentication.nextCheck)
                        _reauthenticationRequired[key] = (refreshToken, Now + _options.ReauthenticationCheckDelay);
                    throw new InvalidOperationException($"Sign-in for {database} needs a reauthentication ({SolviVanOAuthFailureCategory.DurableCredential}).");
                }
                _reauthenticationRequired.TryRemove(key, out _);
            }

            if (regular)
            {
                // The time left until the scheduled refresh plus a jitter. Example: 30 s left, a
                // jitter maximum of 10 s and a factor of 0.2 give a 32 s wait. When the schedule
                // has passed, the sum may be zero or less, and no wait happens.
                var wait = (_nextRegularRefresh.TryGetValue(key, out var next) ? next - Now : TimeSpan.Zero)
                    + _options.RegularRefreshJitterMaximum * _options.RegularRefreshJitterFactorProvider();
                if (wait > TimeSpan.Zero)
                    await Task.Delay(wait, _options.TimeProvider, cancellationToken);
            }

            var form = new Dictionary<string, string>
            {
                ["grant_type"] = "refresh_token",
                ["refresh_token"] = refreshToken,
                ["client_id"] = (await GetClientId(database)).ToUnsecureString() ?? "",
                ["audience"] = (await GetAudience(database)).ToUnsecureString() ?? ""
            };
            // The named client resolves the relative "oauth/token" against its own base address.
            var client = _httpClientFactory.CreateClient(GetHttpClientId());
            HttpResponseMessage response;
            try
            {
                response = await client.PostAsync("oauth/token", new FormUrlEncodedContent(form), cancellationToken);
            }
            catch (HttpRequestException ex)
            {
                // A transport failure is Transient and leaves both schedules unchanged.
                throw Failure(database, SolviVanOAuthFailureCategory.Transient, ex.Message, ex);
            }

            // The body is read before the status check because Categorize parses the error from
            // it.
            string body = await response.Content.ReadAsStringAsync(cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                var category = Categorize(response, body, out string reason);
                // Only these two categories leave state behind; every other category just throws.
                if (category == SolviVanOAuthFailureCategory.DurableCredential)
                    _reauthenticationRequired[key] = (refreshToken, Now + _options.ReauthenticationCheckDelay);
                else if (category == SolviVanOAuthFailureCategory.RateLimited)
                    _nextRegularRefresh[key] = Now + (response.Headers.RetryAfter?.Delta ?? _options.RateLimitFallbackDelay);
                throw Failure(database, category, reason, null);
            }

            OAuthTokenResponse? token;
            try
            {
                token = JsonConvert.DeserializeObject<OAuthTokenResponse>(body);
            }
            catch (JsonException)
            {
                token = null;
            }
            // Unparsable JSON, a missing token and a non-JWT token all fail as Protocol, and the
            // cache is left untouched.
            if (token?.AccessToken == null || !_handler.CanReadToken(token.AccessToken))
                throw Failure(database, SolviVanOAuthFailureCategory.Protocol, "no access token in the answer", null);

            _nextRegularRefresh[key] = Now + RateLimitDelay(token);
            // The cache returns the snapshot with its new generation, which the 401 path compares
            // later.
            var snapshot = _tokensCache.Set(key, token.AccessToken);
            _logger.LogInformation("Access token {Generation} obtained for {Database}.", snapshot.Generation, database);

            // Stored only when the service rotated the refresh token. A storing failure is handled
            // inside and does not fail the grant.
            if (!string.IsNullOrEmpty(token.RefreshToken) && token.RefreshToken != refreshToken)
                await PersistRefreshTokenAsync(database, key, token.RefreshToken, cancellationToken);
            return snapshot;
        }

        /// <summary>
        /// Time before the next regular refresh: until the token goes stale, within the bounds of
        /// the options, or the fallback delay when the service gives no positive lifetime.
        /// </summary>
        private TimeSpan RateLimitDelay(OAuthTokenResponse token)
        {
            // A null, zero or negative expires_in gives the fallback delay.
            if (token.ExpiresIn is not > 0)
                return _options.RateLimitFallbackDelay;
            var expiry = _handler.ReadJwtToken(token.AccessToken).ValidTo;
            var lifetime = Now.UtcDateTime.AddSeconds(token.ExpiresIn.Value);
            // The earlier of the JWT expiry and now plus expires_in, less the advance. Example:
            // JWT exp in 3600 s, expires_in 1800 and advance 300 give 1500 s, then clamped between
            // the minimum and maximum delays.
            var delay = (expiry < lifetime ? expiry : lifetime) - _options.AccessTokenRefreshAdvance - Now.UtcDateTime;
            if (delay > _options.RateLimitMaximumDelay)
                return _options.RateLimitMaximumDelay;
            return delay < _options.RateLimitMinimumDelay ? _options.RateLimitMinimumDelay : delay;
        }

        /// <summary>
        /// Stores the rotated refresh token; until a write succeeds it is kept in memory and the
        /// write is tried again after the retry delay.
        /// </summary>
        private async Task PersistRefreshTokenAsync(string database, string key, string refreshToken, CancellationToken cancellationToken)
        {
            // Recorded first, so grants made while the write runs already use the new token.
            _unsavedRefreshTokens[key] = refreshToken;
            try
            {
                await _settingsService.SetSettingsCryptedWithRetryAsync(database, GetSettingsIdRefreshToken(), refreshToken.ToSecureString(), cancellationToken);
                // Removed only if the entry still holds this token, so a newer rotated token is
                // kept.
                _unsavedRefreshTokens.TryRemove(new KeyValuePair<string, string>(key, refreshToken));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Refresh token of {Database} not stored; retry in {Delay}.", database, _options.PersistenceRetryDelay);
                // Retries in the background without blocking the grant, every
                // PersistenceRetryDelay, until a write succeeds or the entry changes.
                _ = Task.Run(async () =>
                {
                    await Task.Delay(_options.PersistenceRetryDelay, _options.TimeProvider);
                    // Skipped when the token was stored meanwhile or replaced by a newer one.
                    if (_unsavedRefreshTokens.TryGetValue(key, out var pending) && pending == refreshToken)
                        await PersistRefreshTokenAsync(database, key, refreshToken, CancellationToken.None);
                });
            }
        }

        private static SolviVanOAuthFailureCategory Categorize(HttpResponseMessage response, string body, out string reason)
        {
            OAuthErrorResponse? error = null;
            try
            {
                error = JsonConvert.DeserializeObject<OAuthErrorResponse>(body);
            }
            catch (JsonException)
            {
            }
            // Example: a 400 with invalid_grant gives "400 invalid_grant" plus any description;
            // with no JSON error, Trim leaves just "400".
            reason = $"{(int)response.StatusCode} {error?.Error} {error?.ErrorDescription}".Trim();

            // Tested first, so a 429 or slow_down is RateLimited even when it would also match a
            // later rule.
            if (response.StatusCode == HttpStatusCode.TooManyRequests || error?.Error == "slow_down")
                return SolviVanOAuthFailureCategory.RateLimited;
            if ((int)response.StatusCode >= 500 || error?.Error == "temporarily_unavailable")
                return SolviVanOAuthFailureCategory.Transient;
            return error?.Error switch
            {
                "invalid_grant" => SolviVanOAuthFailureCategory.DurableCredential,
                "invalid_client" or "unauthorized_client" or "invalid_request" or "invalid_scope" or "unsupported_grant_type" => SolviVanOAuthFailureCategory.DurableConfiguration,
                _ => SolviVanOAuthFailureCategory.Protocol
            };
        }

        /// <summary>
        /// Logs the failure and returns the exception for the caller to throw; the inner exception
        /// is kept only for transport failures.
        /// </summary>
        private Exception Failure(string database, SolviVanOAuthFailureCategory category, string reason, Exception? inner)
        {
            _logger.LogError("Sign-in refused for {Database} ({Category}): {Reason}", database, category, reason);
            return new InvalidOperationException($"Sign-in failed for {database} ({category}): {reason}", inner);
        }

        /// <summary>
        /// Only these three fields of the grant answer are read; other JSON fields are ignored.
        /// </summary>
        private sealed class OAuthTokenResponse
        {
            [JsonProperty("access_token")]
            public string? AccessToken { get; set; }

            [JsonProperty("refresh_token")]
            public string? RefreshToken { get; set; }

            [JsonProperty("expires_in")]
            public int? ExpiresIn { get; set; }
        }
    }
}
