using System.Net.Http;
using System.Security;
using System.Threading;
using System.Threading.Tasks;

namespace Supervisor100.Services.SolviVan
{
    /// <summary>
    /// Token access per database, with cached and forced-refresh paths.
    /// </summary>
    public interface ISolviVanService
    {
        /// <summary>
        /// Get the current access token for the client. This method will return the cached token if it is still valid.
        /// </summary>
        Task<string> GetAccessTokenAsync(string database, bool forceRefresh = false);

        /// <summary>
        /// Get the current access token for the client without bypassing the cancellation or single-flight gate.
        /// </summary>
        Task<string> GetAccessTokenAsync(string database, CancellationToken cancellationToken);
        /// <summary>
        /// Returns a snapshot object instead of a bare token string.
        /// </summary>
        Task<SolviVanAccessTokenSnapshot> GetAccessTokenSnapshotAsync(string database, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the access token that failed, so the refresh is tied to that token; the next
        /// overload also takes the token's generation as a long.
        /// </summary>
        Task<string> RefreshAfterUnauthorizedAsync(string database, string failedAccessToken, CancellationToken cancellationToken = default);
        Task<string> RefreshAfterUnauthorizedAsync(string database, string failedAccessToken, long failedAccessTokenGeneration, CancellationToken cancellationToken = default);

        /// <summary>
        /// Ensures the given token is valid
        /// </summary>
        /// <param name="tokenString"></param>
        /// <returns></returns>
        bool IsValidToken(string tokenString);
    }

    /// <summary>
    /// Failure categories for OAuth token requests; internal, so visible only inside this assembly.
    /// </summary>
    internal enum SolviVanOAuthFailureCategory
    {
        DurableCredential,
        DurableConfiguration,
        RateLimited,
        Transient,
        Protocol
    }
}
