/*
 * Declares how to get an access token for a database, with an optional forced refresh, and a
 * synchronous check on a token string.
 */
using System.Threading.Tasks;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    public interface IAuthTokenService
    {
        Task<string> GetAccessTokenAsync(string database, bool forceRefresh = false);
        bool IsValidToken(string tokenString);
    }
}
