/*
 * Builds one SolviVanUserService per fact with a fake clock, in-memory settings and an HTTP
 * handler that answers both for the sign-in endpoint and for a portal. The facts check when access
 * tokens are reused, refreshed, shared and refused. The refresh token lives in SysMod.P10: every
 * sign-in answer hands out the next one and the service writes it back, so the next refresh sends
 * it. The last fact places the same service behind PolicyAuthorizationService through a service
 * provider.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Time.Testing;
using Newtonsoft.Json;
using Supervisor100.Caches;
using Supervisor100.Factories;
using Supervisor100.Services;
using Supervisor100.Services.Cache;
using Supervisor100.Services.SolviVan;
using Supervisor100Configuration.Extensions;
using Xunit;

namespace Supervisor100.Tests;

/// <summary>
/// Token cache and refresh rules of SolviVanBaseService through SolviVanUserService, and the 401
/// path of PolicyAuthorizationService; the sign-in answers come from the test's HTTP handler.
/// </summary>
public class SignInTests
{
    private const string Database = "company";
    /// <summary>
    /// FakeTimeProvider moves only when Advance is called, so token age in every fact depends on
    /// Advance alone.
    /// </summary>
    private readonly FakeTimeProvider _time = new(new DateTimeOffset(2026, 12, 1, 8, 0, 0, TimeSpan.Zero));
    private readonly InMemorySettings _settings = new();
    private readonly Handler _handler;
    private readonly SolviVanUserService _service;

    public SignInTests()
    {
        _handler = new Handler(_time);
        _settings.Values["SysMod.P10"] = "rt-0";
        // All jitter and the rate-limit delay are zero, so refresh decisions follow the fake clock
        // exactly.
        var options = new SolviVanTokenServiceOptions
        {
            TimeProvider = _time,
            AccessTokenRefreshJitterMaximum = TimeSpan.Zero,
            RegularRefreshJitterMaximum = TimeSpan.Zero,
            RateLimitMinimumDelay = TimeSpan.Zero
        };
        _service = new SolviVanUserService(NullLogger<SolviVanBaseService>.Instance, new ClientFactory(_handler), null!, null!,
            new TokensCache(), null!, _settings, null!, options);
    }

    [Fact]
    public async Task TokenIsReusedThenRefreshedWhenStaleAndTheRotatedRefreshTokenIsStored()
    {
        string first = await _service.GetAccessTokenAsync(Database);
        Assert.Equal(first, await _service.GetAccessTokenAsync(Database, CancellationToken.None));
        Assert.Single(_handler.RefreshTokensUsed);

        _time.Advance(TimeSpan.FromMinutes(8)); // 10-minute token, refreshed 2 minutes before expiry
        string second = await _service.GetAccessTokenAsync(Database);

        Assert.NotEqual(first, second);
        // The first answer handed out rt-1, so the refresh at eight minutes sends rt-1. Its answer
        // carries rt-2, which replaces the value in settings.
        Assert.Equal(["rt-0", "rt-1"], _handler.RefreshTokensUsed);
        Assert.Equal("rt-2", _settings.Values["SysMod.P10"]);
    }

    [Fact]
    public async Task ConcurrentCallersShareOneRefresh()
    {
        // The 100 ms delay keeps the first sign-in open, so the other four callers arrive while it
        // runs and wait for its token instead of signing in themselves.
        _handler.Delay = TimeSpan.FromMilliseconds(100);

        var tokens = await Task.WhenAll(Enumerable.Range(0, 5).Select(_ => _service.GetAccessTokenAsync(Database)));

        Assert.Single(tokens.Distinct());
        Assert.Single(_handler.RefreshTokensUsed);
    }

    [Fact]
    public async Task RefreshAfterUnauthorizedOnlyReplacesTheCurrentToken()
    {
        var failed = await _service.GetAccessTokenSnapshotAsync(Database, CancellationToken.None);

        string refreshed = await _service.RefreshAfterUnauthorizedAsync(Database, failed.AccessToken, failed.Generation);
        // The second call names the same, now replaced, token and generation. It gets the token
        // already refreshed, with no new sign-in, which leaves two requests in all: the first
        // sign-in and one refresh.
        string again = await _service.RefreshAfterUnauthorizedAsync(Database, failed.AccessToken, failed.Generation);

        Assert.NotEqual(failed.AccessToken, refreshed);
        Assert.Equal(refreshed, again);
        Assert.Equal(2, _handler.RefreshTokensUsed.Count);
    }

    [Fact]
    public async Task RefusedRefreshTokenWaitsForANewOneBeforeAskingAgain()
    {
        _handler.Refuse = true;
        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => _service.GetAccessTokenAsync(Database));
        Assert.Contains("DurableCredential", ex.Message);

        _handler.Refuse = false;
        // Although the handler would now answer, the refused rt-0 is not sent again: the call
        // fails with no request, so one entry remains.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _service.GetAccessTokenAsync(Database));
        Assert.Single(_handler.RefreshTokensUsed);

        // Only after settings hold a different refresh token, and five minutes have passed, does
        // the next call sign in again with the new value.
        _settings.Values["SysMod.P10"] = "rt-reauthenticated";
        _time.Advance(TimeSpan.FromMinutes(5));
        await _service.GetAccessTokenAsync(Database);
        Assert.Equal(["rt-0", "rt-reauthenticated"], _handler.RefreshTokensUsed);
    }

    [Fact]
    public async Task UnauthorizedRequestIsSentAgainOnceWithARefreshedToken()
    {
        var services = new ServiceCollection().AddSingleton(_service).BuildServiceProvider();
        var policy = new PolicyAuthorizationService(new SolviVanFactory(services), NullLogger<PolicyAuthorizationService>.Instance);
        // The portal rejects exactly the token the service currently holds, so the first send gets
        // 401 and the single retry must carry a freshly refreshed token.
        var portal = new Handler(_time) { RejectedToken = await _service.GetAccessTokenAsync(Database) };
        var request = new HttpRequestMessage(HttpMethod.Patch, "http://portal/permissions") { Content = new StringContent("{\"add\":[]}") };

        var response = await policy.SendWithRetryPolicyAsync(new HttpClient(portal), request, Database);

        Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
        Assert.Equal(2, portal.PortalCalls.Count);
        Assert.NotEqual(portal.PortalCalls[0].token, portal.PortalCalls[1].token);
        Assert.All(portal.PortalCalls, c => Assert.Equal("{\"add\":[]}", c.body));
    }

    /// <summary>
    /// Sign-in answers (10-minute JWTs, rotating refresh tokens rt-1, rt-2, ...) and portal answers
    /// (401 for the rejected token, else 204).
    /// </summary>
    private sealed class Handler(FakeTimeProvider time) : HttpMessageHandler
    {
        public List<string> RefreshTokensUsed { get; } = new();
        public List<(string? token, string body)> PortalCalls { get; } = new();
        public bool Refuse { get; set; }
        public TimeSpan Delay { get; set; }
        public string? RejectedToken { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Any path other than /oauth/token is a portal call. It records the bearer token and
            // the body, and answers 401 when the token equals RejectedToken, otherwise 204.
            if (request.RequestUri!.AbsolutePath != "/oauth/token")
            {
                string? token = request.Headers.Authorization?.Parameter;
                PortalCalls.Add((token, await request.Content!.ReadAsStringAsync(cancellationToken)));
                return new HttpResponseMessage(token == RejectedToken ? HttpStatusCode.Unauthorized : HttpStatusCode.NoContent);
            }
            // Splits the url-encoded form into name and value pairs; only refresh_token is used
            // afterwards.
            var form = (await request.Content!.ReadAsStringAsync(cancellationToken)).Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
            await Task.Delay(Delay, cancellationToken);
            // Recording comes before the Refuse check, so refused requests count too, which the
            // refused-token fact needs.
            RefreshTokensUsed.Add(form["refresh_token"]);
            if (Refuse)
                return new HttpResponseMessage(HttpStatusCode.BadRequest) { Content = new StringContent("{\"error\":\"invalid_grant\"}") };
            var now = time.GetUtcNow().UtcDateTime;
            // A fresh jti makes two tokens issued at the same fake instant differ, which the
            // NotEqual asserts depend on. Each token is valid for ten minutes from the fake now.
            var jwt = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken("sign-in", "portal", [new System.Security.Claims.Claim("jti", Guid.NewGuid().ToString())], now, now.AddMinutes(10)));
            // The handed-out refresh token is numbered by the requests seen so far: rt-1 after the
            // first request, rt-2 after the second.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(JsonConvert.SerializeObject(new { access_token = jwt, refresh_token = $"rt-{RefreshTokensUsed.Count}", expires_in = 600 }))
            };
        }
    }

    private sealed class ClientFactory(HttpMessageHandler handler) : IHttpClientFactory
    {
        /// <summary>
        /// Passing false for disposeHandler keeps the shared handler usable when a client made here
        /// is disposed.
        /// </summary>
        public HttpClient CreateClient(string name) => new(handler, false) { BaseAddress = new Uri("http://sign-in/") };
    }

    private sealed class InMemorySettings : ISettingsService
    {
        public Dictionary<string, string> Values { get; } = new();
        /// <summary>
        /// A missing key throws KeyNotFoundException here, while the crypted read falls back to an
        /// empty string.
        /// </summary>
        public Task<string> GetSettingsAsync(string database, string key) => Task.FromResult(Values[key]);
        public Task<SecureString> GetSettingsCryptedAsync(string database, string key, bool force = false) => Task.FromResult(Values.GetValueOrDefault(key, "").ToSecureString());
        public Task SetSettingsAsync(string database, string key, string value) => SetSettingsCryptedWithRetryAsync(database, key, value.ToSecureString());
        public Task SetSettingsCryptedAsync(string database, string key, SecureString value) => SetSettingsCryptedWithRetryAsync(database, key, value);
        /// <summary>
        /// Both setters end here and store plain text, which lets the facts read the rotated
        /// refresh token straight from Values.
        /// </summary>
        public Task SetSettingsCryptedWithRetryAsync(string database, string key, SecureString value, CancellationToken cancellationToken = default)
        {
            Values[key] = value.ToUnsecureString();
            return Task.CompletedTask;
        }
    }
}
