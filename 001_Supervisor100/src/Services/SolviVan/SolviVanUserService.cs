/*
 * Supplies the user-specific settings that the inherited SolviVan token logic in
 * SolviVanBaseService needs. Audience, client id and refresh token are read per database from
 * encrypted settings through the settings service. The fixed overrides name the HTTP client, mark
 * the service as the User variant, and give the refresh-token setting id and a per-database
 * access-token cache key.
 */
using Microsoft.Extensions.Logging;
using Supervisor100.Caches;
using Supervisor100.Configuration;
using Supervisor100.Enums;
using Supervisor100.Services.Cache;
using System.Net.Http;
using System.Security;

namespace Supervisor100.Services.SolviVan
{
	/// <inheritdoc />
	public class SolviVanUserService(
		ILogger<SolviVanBaseService> logger,
		IHttpClientFactory httpClientFactory,
		ISqlQueryService sqlQueryService,
		IApisConfiguration apisConfiguration,
		TokensCache tokensCache,
		IServiceProvider serviceProvider,
		ISettingsService settingsService,
		ILogsConfiguration logsConfiguration,
		SolviVanTokenServiceOptions? options = null) : SolviVanBaseService(
		logger,
		httpClientFactory,
		sqlQueryService,
		apisConfiguration,
		tokensCache,
		serviceProvider,
		settingsService,
		logsConfiguration,
		options), ISolviVanService
	{
		private readonly ILogger<SolviVanBaseService> _logger = logger;
		private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;
		private readonly ISqlQueryService _sqlQueryService = sqlQueryService;
		private readonly IApisConfiguration _apisConfiguration = apisConfiguration;
		private readonly TokensCache _tokensCache = tokensCache;
		private readonly IServiceProvider _serviceProvider = serviceProvider;
		private readonly ISettingsService _settingsService = settingsService;

		private readonly System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler _jwtHandler = new();

		/// <inheritdoc/>
		protected override async Task<SecureString> GetAudience(string database)
		{
			return await _settingsService.GetSettingsCryptedAsync(database, "SysMod.P6", false);
		}

		/// <inheritdoc/>
		protected override async Task<SecureString> GetClientId(string database)
		{
			return await _settingsService.GetSettingsCryptedAsync(database, "SysMod.P7", false);
		}

		/// <inheritdoc/>
		protected override async Task<SecureString> GetRefreshToken(string database)
		{
			// Unlike the audience and client id reads, this read passes true as the final
			// argument.
			return await _settingsService.GetSettingsCryptedAsync(database, "SysMod.P10", true);
		}

		protected override string GetHttpClientId()
		{
			return "SolviVanUserToken";
		}

		protected override SolviVanType GetSolviVanType()
		{
			return SolviVanType.User;
		}

		protected override string GetSettingsIdRefreshToken()
		{
			// Must match the setting id read in GetRefreshToken, so both refer to the same stored
			// refresh token.
			return "SysMod.P10";
		}

		protected override string GetAccessTokenCacheKey(string database)
		{
			// Embedding the database gives each database its own cached token, e.g. "Main" yields
			// "AuthUserToken_Main".
			return $"AuthUserToken_{database}";
		}
	}
}
