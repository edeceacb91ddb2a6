/*
 * Removes a user from a business on the TalteTix bridge API. The user is identified by the email
 * stored in the "Sup.Sxp.Sync.UnlinkUser" task queue parameters. UnlinkUser first resolves the
 * user's id by listing the business's users through GetUserIdFromBusinessUsers. It then sends
 * DELETE requests until the API answers 204, polling while it answers 202. Each outcome is
 * recorded by queuing a Succeed or Failed notification row through the SQL query service. Every
 * HTTP call goes through the policy authorization service's retry wrapper, using the named
 * "TalteTix" client.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Supervisor100.Configuration;
using Supervisor100.Exceptions;
using Supervisor100Configuration.Extensions;
using Supervisor100.Factories;
using Supervisor100.Models.Sage100NotificationQueueModels;
using Supervisor100.Models.TalteTixModels;
using Supervisor100.Services;
using Supervisor100.Services.Cache;
using System.Net;
using System.Net.Http.Headers;
using System.Security;
using System.Security.Claims;
using System.Text.Json;

namespace Supervisor100.Services.SXP
{
    public class SXP_UnlinkUser : ISXP_UnlinkUser
    {
        private readonly ILogger<SXP_UnlinkUser> _logger;
        private readonly ISqlQueryService _sqlQueryService;
        private readonly IApisConfiguration _apisConfiguration;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ISolviVanFactory _solviVanFactory;
        private readonly ISettingsService _settingsService;
        private readonly IPolicyAuthorizationService _policyAuthorizationService;
        public SXP_UnlinkUser(ILogger<SXP_UnlinkUser> logger, ISqlQueryService sqlQueryService, IApisConfiguration apisConfiguration, IHttpClientFactory httpClientFactory, ISolviVanFactory solviVanFactory, ISettingsService settingsService, IPolicyAuthorizationService policyAuthorizationService)
        {
            _logger = logger;
            _sqlQueryService = sqlQueryService;
            _apisConfiguration = apisConfiguration;
            _httpClientFactory = httpClientFactory;
            _solviVanFactory = solviVanFactory;
            _settingsService = settingsService;
            _policyAuthorizationService = policyAuthorizationService;
        }
        public async Task UnlinkUser(string database, string filter = null)
        {
            // The business id is read from an encrypted setting and turned back into plain text
            // each time it is put into a URL.
            var businessId = await _sqlQueryService.GetSettingsCryptedAsync(database, "SysMod.P2");
            // When the queue holds no parameters, the ?? "" hands the deserializer an empty
            // string, which yields null and so reaches the throw below.
            var parameterBody = JsonConvert.DeserializeObject<ParameterBody>(await _sqlQueryService.GetTaskQueueParameters(database, "Sup.Sxp.Sync.UnlinkUser") ?? "");
            if (parameterBody == null)
            {
                throw new InvalidOperationException("Task queue parameters are missing.");
            }
            var mailToUnlink = parameterBody.mailToUnlink;
            var userId = await GetUserIdFromBusinessUsers(database, businessId.ToUnsecureString(), mailToUnlink);
            if (string.IsNullOrEmpty(userId))
            {
                // This failure path queues the bare email as the notification parameters, whereas
                // the HTTP error path further down queues a JSON object.
                await SendSyncNotificationAsync(database, "Sup.Sxp.Sync.UnlinkUser.Failed", mailToUnlink);
                throw new InvalidOperationException("UserID not found.");
            }
            var userUrl = "bridge/v1/Businesses/" + businessId.ToUnsecureString() + "/Users/" + userId;
            var httpClient = _httpClientFactory.CreateClient("TalteTix");
            // The key is generated once, so every DELETE sent by the loop carries the same
            // X-Idempotency-Key header.
            var idempotency = Guid.NewGuid().ToString();
            // The loop allows up to 1200 minutes (20 hours) of polling; at 2 seconds per Accepted
            // reply that is at most about 36,000 DELETE attempts before the method throws, the
            // removal still pending.
            var maxTime = DateTime.UtcNow.AddMinutes(1200);
            while (DateTime.UtcNow < maxTime)
            {
                // A new message is built on each pass because an HttpRequestMessage cannot be sent
                // twice; this also keeps headers from piling up.
                var request = new HttpRequestMessage(HttpMethod.Delete, userUrl);
                await SetRequestHeadersDefault(database, request, idempotency);
                try
                {
                    var response = await _policyAuthorizationService.SendWithRetryPolicyAsync(httpClient, request, database);
                    // A 204 reply ends the method: the invitation row for the email is updated
                    // with the values 4 and 0, a Succeed notification is queued and the unlink is
                    // logged.
                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        await _sqlQueryService.UpdateUserInvitation(database, mailToUnlink, 4, 0);
                        await SendSyncNotificationAsync(database, "Sup.Sxp.Sync.UnlinkUser.Succeed", mailToUnlink);
                        WriteLogInfo("Unlink user " + mailToUnlink);
                        return;
                    }
                    else if (response.StatusCode == HttpStatusCode.Accepted)
                    {
                        // A 202 reply means the removal is still in progress, so the request is
                        // sent again after 2 seconds with the same idempotency key.
                        await Task.Delay(2000);
                        continue;
                    }
                    else
                    {
                        var errorMessage = await response.Content.ReadAsStringAsync();
                        WriteLogInfo("erreur dans Unlink user " + mailToUnlink + " : " + errorMessage);
                        var errorNotif = new {
                            email = mailToUnlink,
                            error = errorMessage
                        };
                        var message = JsonConvert.SerializeObject(errorNotif);
                       await SendSyncNotificationAsync(database, "Sup.Sxp.Sync.UnlinkUser.Failed",message );
                        throw new SxpErrorException();
                    }
                }
                catch (Exception ex)
                {
                    // This catch also receives the SxpErrorException thrown just above, as well as
                    // any failure from the send or database calls; each is logged and replaced by
                    // a new SxpErrorException naming the email.
                    _logger.LogError(ex, "Exception occurred while trying to unlink user " + mailToUnlink + " in UnlinkUser.");
                    throw new SxpErrorException("Error trying to unlink user " + mailToUnlink + " in UnlinkUser.");
                }
            }
            // Reached only when the deadline passes and every reply so far has been 202.
            throw new SxpErrorException("Unlink of user " + mailToUnlink + " still pending after 1200 minutes.");

        }
        /// <summary>
        /// Returns the id of the first listed user whose email matches, or "" when the API answers
        /// with a non-success status.
        /// </summary>
        public async Task<string> GetUserIdFromBusinessUsers(string database, string businessId, string userEmail, string filter = null)
        {
            var httpClient = _httpClientFactory.CreateClient("TalteTix");
            // Only the first page is requested, so at most 500 users are searched.
            var usersUrl = $"/bridge/v1/businesses/{businessId}/Users?page-items=500";
            var request = new HttpRequestMessage(HttpMethod.Get, usersUrl);
            await SetRequestHeadersDefault(database, request);

            // The send is outside the try, so its exceptions propagate without the parsing error
            // log below.
            var response = await _policyAuthorizationService.SendWithRetryPolicyAsync(httpClient, request, database);
            try
            {
               
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();

                    // Désérialisation
                    var users = JsonConvert.DeserializeObject<List<BusinessUser>>(result);

                    // Recherche de l'utilisateur par son email
                    var userId = users?.FirstOrDefault(u => u.Email.Equals(userEmail, StringComparison.OrdinalIgnoreCase))?.UserId;

                    return userId.ToString();
                }
                else
                {
                    var erreur = await response.Content.ReadAsStringAsync();
                    _logger.LogInformation("erreur dans GetUserIdFromBusinessUsers : " + erreur);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error occurred while parsing account invitations for database {databaseName}", database);
                throw;
            }
            return "";
        }
        /// <summary>
        /// The idempotency header is added only when a key is passed: the DELETE requests pass one
        /// and the user listing does not. Both kinds of request ask for a JSON response.
        /// </summary>
        private async Task SetRequestHeadersDefault(string database, HttpRequestMessage? request, string? idempotency = null)
        {
            if (idempotency != null)
            {
                request.Headers.Add("X-Idempotency-Key", idempotency);
            }
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
        private async Task SendSyncNotificationAsync(string database, string notification, string parameters)
        {
            // The notification id selects the outcome, and the parameters carry either the email
            // or the JSON error object.
            await _sqlQueryService.AddNotificationQueueAsync(database, new Sage100SqlNotificationQueue { NotifId = notification, Parameters = parameters });
        }
        /// <summary>
        /// Frames the message with blank and dashed lines so that it stands out in the log.
        /// </summary>
        public void WriteLogInfo(string log)
        {
            _logger.LogInformation(" ");
            _logger.LogInformation("----------------------------------------------------------------");
            _logger.LogInformation(log);
            _logger.LogInformation("----------------------------------------------------------------");
            _logger.LogInformation(" ");
        }

    }
}
