/*
 * Sends an HTTP request for a database with a bearer token from the sign-in service that the
 * factory picks for AuthorizationType. Each send goes through SendWithRetryAsync, which posts
 * fresh copies of the request up to three times. A 401 left after that step triggers one token
 * refresh, keyed by the failed token and its generation, then one more round of up to three
 * attempts. The Put and Patch helpers only build the request and hand it to
 * SendWithRetryPolicyAsync.
 */
using System.Net;
using System.Net.Http.Headers;
using Microsoft.Extensions.Logging;
using Supervisor100.Enums;
using Supervisor100.Factories;

namespace Supervisor100.Services;

/// <summary>
/// Sends each request with the access token of its AuthorizationType, tries again after a passing
/// failure, and after a 401 refreshes the token and sends a fresh copy once.
/// </summary>
public class PolicyAuthorizationService : IPolicyAuthorizationService
{
    /// <summary>
    /// Counts attempts per token, so with a 401 and a refresh in between, one request can go out up
    /// to six times.
    /// </summary>
    private const int MaxAttempts = 3;
    /// <summary>
    /// Multiplied by the attempt number: 1 s after the first failed attempt, 2 s after the second.
    /// </summary>
    private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(1);

    private readonly ISolviVanFactory _solviVanFactory;
    private readonly ILogger<PolicyAuthorizationService> _logger;

    public PolicyAuthorizationService(ISolviVanFactory solviVanFactory, ILogger<PolicyAuthorizationService> logger)
    {
        _solviVanFactory = solviVanFactory;
        _logger = logger;
    }

    public AuthorizationType AuthorizationType { get; set; } = AuthorizationType.User;

    public async Task<HttpResponseMessage> SendWithRetryPolicyAsync(HttpClient client, HttpRequestMessage request, string database, CancellationToken cancellationToken = default)
    {
        // Only User is mapped; any other value throws before anything is sent.
        var solviVanService = _solviVanFactory.Create(AuthorizationType switch
        {
            AuthorizationType.User => SolviVanType.User,
            _ => throw new NotSupportedException(AuthorizationType.ToString())
        });
        var snapshot = await solviVanService.GetAccessTokenSnapshotAsync(database, cancellationToken);
        var response = await SendWithRetryAsync(client, request, snapshot.AccessToken, cancellationToken);
        // A 401 is under 500, so it comes back from the first attempt without retries. Only 401
        // leads to a refresh; other statuses are returned unchanged.
        if (response.StatusCode != HttpStatusCode.Unauthorized)
            return response;

        _logger.LogInformation("401 on {Method} {Uri}: access token refreshed and request sent again.", request.Method, request.RequestUri);
        response.Dispose();
        // Passing the generation lets the token service return a token that another caller already
        // renewed, instead of refreshing a second time.
        string token = await solviVanService.RefreshAfterUnauthorizedAsync(database, snapshot.AccessToken, snapshot.Generation, cancellationToken);
        return await SendWithRetryAsync(client, request, token, cancellationToken);
    }

    public Task<HttpResponseMessage> PutPolicyAsync(HttpClient client, HttpContent content, string database, CancellationToken cancellationToken = default)
    {
        // The Put targets the client's BaseAddress, so that address is the full request URI.
        return SendWithRetryPolicyAsync(client, new HttpRequestMessage(HttpMethod.Put, client.BaseAddress) { Content = content }, database, cancellationToken);
    }

    public Task<HttpResponseMessage> PatchPolicyAsync(HttpClient client, string requestUri, HttpContent content, string database, CancellationToken cancellationToken = default)
    {
        return SendWithRetryPolicyAsync(client, new HttpRequestMessage(HttpMethod.Patch, requestUri) { Content = content }, database, cancellationToken);
    }

    public Task<HttpResponseMessage> PatchPolicyAsync(HttpClient client, HttpRequestMessage request, string database, CancellationToken cancellationToken = default)
    {
        return SendWithRetryPolicyAsync(client, request, database, cancellationToken);
    }

    /// <summary>
    /// Sends copies of the request, never the request itself, so that it can be sent again; a
    /// server error, a 429 or a transport failure is tried again.
    /// </summary>
    private static async Task<HttpResponseMessage> SendWithRetryAsync(HttpClient client, HttpRequestMessage request, string token, CancellationToken cancellationToken)
    {
        for (int attempt = 1; ; attempt++)
        {
            // Each attempt builds and disposes its own copy because a sent HttpRequestMessage
            // cannot be sent again. The original therefore stays usable for the round after a
            // refresh.
            using var copy = await CopyAsync(request);
            copy.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            try
            {
                var response = await client.SendAsync(copy, cancellationToken);
                // Example: 503, then 429, then 503. The first two responses are disposed and
                // retried after 1 s and 2 s; the third is returned as it is. An
                // HttpRequestException on the last attempt, or any other exception type, is not
                // caught.
                if (attempt == MaxAttempts || ((int)response.StatusCode < 500 && response.StatusCode != HttpStatusCode.TooManyRequests))
                    return response;
                response.Dispose();
            }
            catch (HttpRequestException) when (attempt < MaxAttempts)
            {
            }
            // The cancellation token also cuts this wait short, with a TaskCanceledException.
            await Task.Delay(RetryDelay * attempt, cancellationToken);
        }
    }

    private static async Task<HttpRequestMessage> CopyAsync(HttpRequestMessage request)
    {
        var copy = new HttpRequestMessage(request.Method, request.RequestUri);
        foreach (var header in request.Headers)
            copy.Headers.TryAddWithoutValidation(header.Key, header.Value);
        if (request.Content != null)
        {
            // The body is buffered into bytes so that each copy owns one. Content headers such as
            // Content-Type are copied afterwards because the new ByteArrayContent starts without
            // the original's.
            copy.Content = new ByteArrayContent(await request.Content.ReadAsByteArrayAsync());
            foreach (var header in request.Content.Headers)
                copy.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }
        return copy;
    }
}
