/*
 * Reads a queued role-update request, compares the permissions it asks for with those already on
 * the user's SXP role at a remote service, and sends the difference as one PATCH. UpdateUserRole
 * drives the flow. It reads the encrypted setting SysMod.P2 as a business id and calls GetBusiness
 * to find the sage100FR tenant. It then loads the queue parameters and the role name from SQL and
 * reads the role's current permissions with GetSxpRoleUser. Both lists are grouped by GetBaseName
 * and diffed. SendUpdateSxpRoleUser repeats the PATCH until it gets a 204, then updates the user
 * flag and queues a notification. Every HTTP call uses the named client "TalteTix" and goes
 * through the retry policy service.
 */
using Microsoft.Extensions.Logging;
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
using System.Text;

namespace Supervisor100.Services.SXP
{
    public class SXP_UpdateUserRole : ISXP_UpdateUserRole
    {
        private readonly ILogger<SXP_UpdateUserRole> _logger;
        private readonly ISqlQueryService _sqlQueryService;
        private readonly IApisConfiguration _apisConfiguration;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ISolviVanFactory _solviVanFactory;
        private readonly ISettingsService _settingsService;
        private readonly IPolicyAuthorizationService _policyAuthorizationService;

        public SXP_UpdateUserRole(
            ILogger<SXP_UpdateUserRole> logger,
            ISqlQueryService sqlQueryService,
            IApisConfiguration apisConfiguration,
            IHttpClientFactory httpClientFactory,
            ISolviVanFactory solviVanFactory,
            ISettingsService settingsService,
            IPolicyAuthorizationService policyAuthorizationService)
        {
            _logger = logger;
            _sqlQueryService = sqlQueryService;
            _apisConfiguration = apisConfiguration;
            _httpClientFactory = httpClientFactory;
            _solviVanFactory = solviVanFactory;
            _settingsService = settingsService;
            _policyAuthorizationService = policyAuthorizationService;
        }
        /// <summary>
        /// Strips one trailing suffix, _All, _Read or _Write, ignoring case, so related permissions
        /// share a key: "Sales_Read" and "Sales_Write" both give "Sales". The checks run in this
        /// order, so "X_Read_All" gives "X_Read". A name with none of these suffixes comes back
        /// unchanged, and a null name throws.
        /// </summary>
        private static string GetBaseName(string permissionName)
        {
            if (permissionName.EndsWith("_All", StringComparison.OrdinalIgnoreCase))
            {
                return permissionName.Substring(0, permissionName.Length - 4);
            }
            else if (permissionName.EndsWith("_Read", StringComparison.OrdinalIgnoreCase))
            {
                return permissionName.Substring(0, permissionName.Length - 5);
            }
            else if (permissionName.EndsWith("_Write", StringComparison.OrdinalIgnoreCase))
            {
                return permissionName.Substring(0, permissionName.Length - 6);
            }
            return permissionName;
        }
        /// <summary>
        /// Throws InvalidOperationException when the business id, parameters, role name, product
        /// instance or current permissions are missing, so no PATCH is sent in those cases.
        /// </summary>
        public async Task UpdateUserRole(string database, string? filter = null)
        {
            try
            {
                var businessIdEncrypted = await _sqlQueryService.GetSettingsCryptedAsync(database, "SysMod.P2");
                // A null or empty business id stops the run here, before any HTTP call is made.
                if (string.IsNullOrEmpty(businessIdEncrypted.ToUnsecureString()))
                {
                    throw new InvalidOperationException("BusinessId not found in settings.");
                }
                var businessInfo = await GetBusiness(database, businessIdEncrypted.ToUnsecureString());
                // The product code match ignores case, and only the first matching instance is
                // used. A null business or null instance list gives a null productInstance.
                var productInstance = businessInfo?.ProductInstances?.FirstOrDefault(p => p.ProductCode.Equals("sage100FR", StringComparison.OrdinalIgnoreCase));

                string taskQueueParameters = await _sqlQueryService.GetTaskQueueParameters(database, "Sup.Sxp.Sync.UpdateRole");

                var permissionsRequest = JsonConvert.DeserializeObject<PermissionsPayload>(taskQueueParameters ?? "");

                // The payload's Permissions property is itself a JSON string holding a list, so it
                // is deserialized a second time.
                var permissionsUpdate = permissionsRequest?.Permissions == null ? null : JsonConvert.DeserializeObject<List<Permission>>(permissionsRequest.Permissions);
                // remove all copilot "Sage100FR_Copilot_All"
                permissionsUpdate?.RemoveAll(p => p.Name == "Sage100FR_Copilot_All");

                // This check comes after the removal, which the null-conditional makes harmless. A
                // list that is empty, or that held only the copilot entry, is still non-null and
                // goes on to compute a remove-everything diff.
                if (permissionsUpdate == null)
                {
                    throw new InvalidOperationException("Task queue parameters are missing.");
                }

                // permissionsRequest is non-null here, because permissionsUpdate could only be
                // built from it.
                var userMail = permissionsRequest.UserMail;
                var typeBase = permissionsRequest.TypeBase;

                var permissionsNameToUpdate = permissionsUpdate.Select(p => p.Name).ToList();
                var sxpRoleName = await _sqlQueryService.GetSXPRoleName(database, userMail);

                if (string.IsNullOrEmpty(sxpRoleName))
                {
                    throw new InvalidOperationException($"SXP role Name not found in database cpta for user {userMail}.");
                }
                // productInstance is null when the business lookup failed or has no product
                // instance with code "sage100FR"; without its tenant the role can't be read.
                if (productInstance == null)
                {
                    throw new InvalidOperationException("No sage100FR product instance found for the business.");
                }
                // GetSxpRoleUser returns null when the GET does not answer with a success status.
                // That case is turned into an exception here.
                var userSxpRoles = await GetSxpRoleUser(database, productInstance.TenantId, sxpRoleName)
                    ?? throw new InvalidOperationException($"Permissions of SXP role {sxpRoleName} could not be read.");
                var permissionsToAdd = new List<object>();
                var permissionsToRemove = new List<object>();

                // Maps each base name to its full names in input order. For example,
                // ["Sales_Read","Sales_Write","Stock_All"] becomes
                // {Sales:[Sales_Read,Sales_Write], Stock:[Stock_All]}.
                var baseNamesToUpdate = permissionsUpdate
                .Select(p => new
                {
                    BaseName = GetBaseName(p.Name),
                    FullName = p.Name
                })
                .GroupBy(p => p.BaseName)
                .ToDictionary(g => g.Key, g => g.Select(p => p.FullName).ToList());

                var baseNamesToCompare = userSxpRoles
                .Select(p => new
                {
                    BaseName = GetBaseName(p.Name),
                    FullName = p.Name
                })
                .GroupBy(p => p.BaseName)
                .ToDictionary(g => g.Key, g => g.Select(p => p.FullName).ToList());

                // The union of keys also covers families that appear on only one side. A family
                // present only on the role gets an empty update list, so all of its permissions
                // are removed.
                var allKeys = new HashSet<string>(baseNamesToUpdate.Keys.Concat(baseNamesToCompare.Keys));
                foreach (var key in allKeys)
                {
                    baseNamesToUpdate.TryGetValue(key, out var updateList);
                    baseNamesToCompare.TryGetValue(key, out var compareList);
                    updateList ??= new List<string>();
                    compareList ??= new List<string>();
                    // SequenceEqual is order-sensitive, but Except works on sets. A family with
                    // the same names in a different order therefore adds nothing to either list.
                    // Example: update Sales:[Sales_Read] against current
                    // Sales:[Sales_Read,Sales_Write] removes Sales_Write and adds nothing.
                    if (!updateList.SequenceEqual(compareList) || typeBase != "SXP")
                    {
                        permissionsToRemove.AddRange(compareList.Except(updateList).Select(p => new { name = p }));
                        permissionsToAdd.AddRange(updateList.Except(compareList).Select(p => new { name = p }));
                    }
                }
                // Anonymous objects compare by value, so Distinct drops repeated names. The body
                // serializes as {"add":[{"name":...}],"remove":[{"name":...}]}.
                var permissionsChange = new { add = permissionsToAdd.Distinct().ToList(), remove = permissionsToRemove.Distinct().ToList() };
                // Sent even when both lists are empty.
                await SendUpdateSxpRoleUser(database, permissionsChange, productInstance.TenantId, sxpRoleName, typeBase, userMail);

            }
            catch (Exception ex)
            {
                // The bare throw rethrows the exception unchanged and keeps its stack trace.
                throw;
            }


        }
        /// <summary>
        /// Adds the idempotency header only when a key is given, and always asks for a JSON
        /// response. The database argument is not read.
        /// </summary>
        private async Task SetRequestHeadersDefault(string database, HttpRequestMessage request, string? idempotency = null)
        {
            if (idempotency != null)
            {
                request.Headers.Add("X-Idempotency-Key", idempotency);
            }
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Reads a single page of at most 500 permissions through page-items. No further pages are
        /// requested.
        /// </summary>
        public async Task<List<UserRole>> GetSxpRoleUser(string database, string tenantId, string roleName, string? filter = null)
        {
            var httpClient = _httpClientFactory.CreateClient("TalteTix");
            int pageSize = 500;
            string permissionsUrl = $"/bridge/v1/tenants/{tenantId}/roles/{roleName}/permissions?page-items={pageSize}";
            HttpRequestMessage requestPermission = new HttpRequestMessage(HttpMethod.Get, permissionsUrl);
            await SetRequestHeadersDefault(database, requestPermission);
            // The send happens outside the try, so failures from the retry policy propagate
            // without the log below.
            var responsePermission = await _policyAuthorizationService.SendWithRetryPolicyAsync(httpClient, requestPermission, database);
            try
            {
                if (responsePermission.IsSuccessStatusCode)
                {
                    var resultPermission = await responsePermission.Content.ReadAsStringAsync();
                    // Parsing errors go to the catch, which logs the raw body before rethrowing.
                    return JsonConvert.DeserializeObject<List<UserRole>>(resultPermission);
                }

            }
            catch (Exception ex)
            {
                string response = await responsePermission.Content.ReadAsStringAsync();
                _logger.LogError(ex, "Error occurred while parsing user role for database {databaseName} response: {response}", database, response);
                throw;
            }


            return null;

        }
        /// <summary>
        /// The body is serialized once and reused on every attempt. The timeout of 1200 minutes is
        /// 20 hours.
        /// </summary>
        public async Task SendUpdateSxpRoleUser(string database, object permissionsUpdate, string tenantId, string roleName, string? typeBase, string userEmail)
        {
            var httpClient = _httpClientFactory.CreateClient("TalteTix");
            string permissionsUrl = $"/bridge/v1/tenants/{tenantId}/roles/{roleName}/permissions";

            string body = JsonConvert.SerializeObject(permissionsUpdate, Newtonsoft.Json.Formatting.Indented);
            var timeout = TimeSpan.FromMinutes(1200);

            // One idempotency key is shared by every PATCH in the loop, so the service can
            // recognize them as repeats of one change.
            var idempotency = Guid.NewGuid().ToString();

            var maxTime = DateTime.UtcNow.Add(timeout);
            // The same PATCH is re-sent until the service answers 204, with a 2 second pause after
            // each 202. The loop ends on success, on an exception, or when the time limit passes;
            // then the change is still pending and the method throws.
            while (DateTime.UtcNow < maxTime)
            {
                // A fresh request message is built on each pass, because an HttpRequestMessage
                // cannot be sent twice.
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Patch, permissionsUrl);
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");

                await SetRequestHeadersDefault(database, request, idempotency);

                var response = await _policyAuthorizationService.SendWithRetryPolicyAsync(httpClient, request, database);
                try
                {
                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        WriteLogInfo($"Update role {roleName} for {userEmail} succeeded");
                        // The flag is updated only after a 204. The success notification carries
                        // just the user's mail as its parameters.
                        await _sqlQueryService.UpdateUserFlag(database, userEmail, typeBase);
                        await SendSyncNotificationAsync(database, "Sup.Sxp.Sync.RoleUpdate.Succeed", userEmail);
                        return;
                    }
                    else if (response.StatusCode == HttpStatusCode.Accepted)
                    {
                        await Task.Delay(2000);
                        continue;
                    }
                    else
                    {
                        // For any status other than 204 or 202, a failure notification with JSON
                        // {userName, error} is queued before throwing.
                        var errorContent = await response.Content.ReadAsStringAsync();
                        WriteLogInfo($"Update role {roleName} for {userEmail} failed : {errorContent}");
                        var payloadFailed = new { userName = userEmail, error = errorContent };
                        var payloadFormatted = JsonConvert.SerializeObject(payloadFailed);
                        await SendSyncNotificationAsync(database, "Sup.Sxp.Sync.RoleUpdate.Failed", payloadFormatted);
                        // This exception, and any failure from the SQL calls after a 204, is
                        // caught below. It is logged with the body and replaced by a new
                        // SxpErrorException.
                        throw new SxpErrorException("Erreur principale send PATCH user role : " + errorContent);
                    }

                }
                catch (Exception ex)
                {
                    string responseContent = await response.Content.ReadAsStringAsync();
                    _logger.LogError(ex, "Error occurred while sending PATCH user role for database {databaseName} response: {response}", database, responseContent);
                    throw new SxpErrorException("Erreur principale send PATCH user role : " + responseContent);
                }
            }
            // Reached only when every reply until the deadline was 202.
            throw new SxpErrorException($"Update role {roleName} for {userEmail} still pending after {timeout}.");


        }

        /// <summary>
        /// Returns null instead of throwing on a non-success status or on any exception, after
        /// logging it. UpdateUserRole then sees a null productInstance and stops.
        /// </summary>
        public async Task<BusinessInfo> GetBusiness(string database, string businessId, string? filter = null)
        {
            string url = $"/organisation/v1/businesses/{businessId}/information";
            var httpClient = _httpClientFactory.CreateClient("TalteTix");

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
            string idempotency = Guid.NewGuid().ToString();

            // An idempotency key is attached to this GET as well, freshly generated for each call.
            await SetRequestHeadersDefault(database, request, idempotency);

            try
            {
                var response = await _policyAuthorizationService.SendWithRetryPolicyAsync(httpClient, request, database);
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<BusinessInfo>(result);
                }
                else
                {
                    var result = await response.Content.ReadAsStringAsync();
                    _logger.LogError(" Get business information failed : " + result + ".");
                }

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An exception occurred while getting business information for BusinessId: {BusinessId}.", businessId);
            }
            return null;

        }

        /// <summary>
        /// Writes one row to the notification queue, holding the notification id and its parameters
        /// string.
        /// </summary>
        private async Task SendSyncNotificationAsync(string database, string notification, string parameters)
        {
            await _sqlQueryService.AddNotificationQueueAsync(database, new Sage100SqlNotificationQueue { NotifId = notification, Parameters = parameters });
        }

        /// <summary>
        /// Frames the message between blank and separator lines so it stands out in the log.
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
