using System.Collections.Concurrent;
using Supervisor100.Services.SolviVan;

namespace Supervisor100.Caches
{
    /// <summary>
    /// Access tokens by cache key; each new token of a key gets the next generation.
    /// </summary>
    public class TokensCache
    {
        private readonly ConcurrentDictionary<string, SolviVanAccessTokenSnapshot> _tokens = new();

        public SolviVanAccessTokenSnapshot? Get(string key)
        {
            return _tokens.TryGetValue(key, out var snapshot) ? snapshot : null;
        }

        public SolviVanAccessTokenSnapshot Set(string key, string accessToken)
        {
            return _tokens.AddOrUpdate(key,
                _ => new SolviVanAccessTokenSnapshot(accessToken, 1),
                (_, current) => new SolviVanAccessTokenSnapshot(accessToken, current.Generation + 1));
        }
    }
}
