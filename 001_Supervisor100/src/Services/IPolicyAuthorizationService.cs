/*
 * Contract for sending HTTP requests through policy methods, each taking a client and a database
 * name, with a settable authorization type.
 */
namespace Supervisor100.Services;

public interface IPolicyAuthorizationService
{
    Task<HttpResponseMessage> SendWithRetryPolicyAsync(HttpClient client, HttpRequestMessage request, string database, CancellationToken cancellationToken = default);
    Task<HttpResponseMessage> PutPolicyAsync(HttpClient client, HttpContent content, string database, CancellationToken cancellationToken = default);
    Task<HttpResponseMessage> PatchPolicyAsync(HttpClient client, string requestUri, HttpContent content, string database, CancellationToken cancellationToken = default);
    /// <summary>
    /// This overload takes a prebuilt request message, while the one above takes a URI and content
    /// separately.
    /// </summary>
    Task<HttpResponseMessage> PatchPolicyAsync(HttpClient client, HttpRequestMessage request, string database, CancellationToken cancellationToken = default);
    Enums.AuthorizationType AuthorizationType { get; set; }
}
