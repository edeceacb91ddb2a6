/*
 * Declares a settings store that is read and written per database and key, in two forms: plain
 * strings and SecureString values. The SecureString getter takes an optional force flag, and the
 * SecureString setter also has a retry form that can be cancelled.
 */
using System.Security;
using System.Threading;
using System.Threading.Tasks;


namespace Supervisor100.Services.Cache
{
    public interface ISettingsService
    {
        Task<string> GetSettingsAsync(string database, string key);
        Task<SecureString> GetSettingsCryptedAsync(string database, string key, bool force = false);
        Task SetSettingsAsync(string database, string key, string value);
        Task SetSettingsCryptedAsync(string database, string key, SecureString value);
        Task SetSettingsCryptedWithRetryAsync(string database, string key, SecureString value, CancellationToken cancellationToken = default);
    }
}
