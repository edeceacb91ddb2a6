/*
 * Caches company settings by (database, key) in two concurrent dictionaries, one for plain strings
 * and one for SecureString values. Reads go to ISqlQueryService on a miss, and writes go to the
 * database first and then to the cache. Entries are never evicted, so a value changed in the
 * database by something else stays stale here unless it is read with force, which only the crypted
 * getter offers.
 */
using System.Collections.Concurrent;
using System.Security;

namespace Supervisor100.Services.Cache
{
    /// <summary>
    /// Cache of the settings of each company database over ISqlQueryService.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private const int WriteAttempts = 3;
        private static readonly TimeSpan WriteRetryDelay = TimeSpan.FromSeconds(2);

        private readonly ISqlQueryService _sqlQueryService;
        private readonly ConcurrentDictionary<(string database, string key), string> _settings = new();
        private readonly ConcurrentDictionary<(string database, string key), SecureString> _settingsCrypted = new();

        public SettingsService(ISqlQueryService sqlQueryService)
        {
            _sqlQueryService = sqlQueryService;
        }

        public async Task<string> GetSettingsAsync(string database, string key)
        {
            if (_settings.TryGetValue((database, key), out var value))
                return value;
            value = await _sqlQueryService.GetSettingsAsync(database, key);
            // A null result is not cached, so a missing setting is queried again on every call.
            if (value != null)
                _settings[(database, key)] = value;
            return value;
        }

        /// <summary>
        /// force reads the database past the cache.
        /// </summary>
        public async Task<SecureString> GetSettingsCryptedAsync(string database, string key, bool force = false)
        {
            if (!force && _settingsCrypted.TryGetValue((database, key), out var value))
                return value;
            value = await _sqlQueryService.GetSettingsCryptedAsync(database, key);
            if (value != null)
                _settingsCrypted[(database, key)] = value;
            return value;
        }

        public async Task SetSettingsAsync(string database, string key, string value)
        {
            await _sqlQueryService.SetSettingsAsync(database, key, value);
            // The cache is updated only after the database write returns; a write that throws
            // leaves the old cached value in place.
            _settings[(database, key)] = value;
        }

        public async Task SetSettingsCryptedAsync(string database, string key, SecureString value)
        {
            await _sqlQueryService.SetSettingsCryptedAsync(database, key, value);
            _settingsCrypted[(database, key)] = value;
        }

        /// <summary>
        /// A failed write is tried again, up to three writes in all.
        /// </summary>
        public async Task SetSettingsCryptedWithRetryAsync(string database, string key, SecureString value, CancellationToken cancellationToken = default)
        {
            // With WriteAttempts at 3, attempts 1 and 2 that throw wait two seconds and loop
            // again; on attempt 3 the exception filter is false, so that exception reaches the
            // caller. A cancelled token also stops the retries, and Task.Delay throws if
            // cancellation comes during the wait.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    await _sqlQueryService.SetSettingsCryptedOnceAsync(database, key, value, cancellationToken);
                    _settingsCrypted[(database, key)] = value;
                    return;
                }
                catch (Exception) when (attempt < WriteAttempts && !cancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(WriteRetryDelay, cancellationToken);
                }
            }
        }
    }
}
